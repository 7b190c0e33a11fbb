using UnityEngine;
using System.Collections;

/// <summary>
/// CFX Shuriken thread fix.
/// Disables emission on enable and restarts the particle systems one frame later.
/// </summary>

public class CFX_ShurikenThreadFix : MonoBehaviour
{
	ParticleSystem[] systems;
	
	void  OnEnable() {
		systems = GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem ps in systems)
			ps.enableEmission = false;

		StartCoroutine("WaitFrame");
	}
	
	IEnumerator WaitFrame() 
	{
		// Emission stays off for one frame; only the systems collected in OnEnable are restarted.
		yield return null;
						
		foreach(ParticleSystem ps in systems) {
			ps.enableEmission = true;
			ps.Play(true);	
		}
	}

}
