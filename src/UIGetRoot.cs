/*
 * Publishes the object it sits on as the static UI root that UIManager parents new UI under.
 */
using UnityEngine;

public class UIGetRoot : MonoBehaviour
{
	public static GameObject objUIRoot;
	
	private void Awake()
	{
		objUIRoot = this.gameObject;
	}
}
