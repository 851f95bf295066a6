/*
 * Plays the referenced particle system when Play is called; the field must be set first.
 */
using UnityEngine;

public class HealEffect : MonoBehaviour
{

    public ParticleSystem particleSystem;
    
	public void Play()
	{
		particleSystem.Play();
	}
}
