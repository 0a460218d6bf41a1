using UnityEngine;
using DG.Tweening;


public class Basics : MonoBehaviour {
	
	public Transform cubeA;
	public Transform cubeB;
	
	void Start() { 
		
		// No recycling, safe mode on, log errors only
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
		
		// Classic option:
		cubeA.DOMove(new Vector3(-2,2,0), 1)
			.SetRelative()
			.SetLoops(-1, LoopType.Yoyo);
		
		// Equivalent code without needing a shortcut (useful when using kits like Rewired)
		DOTween.To(()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2,2,0), 1)
			.SetRelative()
			.SetLoops(-1, LoopType.Yoyo);
	}
}
