/*
 * Loads scene index 1 as soon as this component starts.
 */
using UnityEngine;
using System;

[Serializable]
public class GameLoader : MonoBehaviour {
	
	public GameLoader () {}
	
	public void Start () {
		Application.LoadLevel(1);
	}
	
	public void Main () {}
}
