/*
 * Holds textures for opened and closed level states and exposes the audio source, which it fetches
 * at Start.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MenuLevelsManager : MonoBehaviour {

	public Texture textureOpened;
	public Texture textureClosed;

	[HideInInspector]
	public AudioSource audioSource;
	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>(); 
	}
}
