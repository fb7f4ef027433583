/*
 * Fires a ray along the sniper camera's forward axis with a shot sound and destroys the first
 * Enemy-tagged object it hits; Zoom switches to ZoomView only from exactly NormalView, and any
 * other view goes back to NormalView.
 */
using UnityEngine;

public class GunHanddle : MonoBehaviour {
	public Camera SniperCamera;
	public AudioClip ShotSound;
	public float NormalView = 60.0f;
	public float ZoomView = 20.0f;
	
	public void Shoot () {
		audio.PlayOneShot(ShotSound);
		RaycastHit hit;
		if(Physics.Raycast(SniperCamera.transform.position, SniperCamera.transform.forward, out hit))
		{
			if(hit.collider.tag == "Enemy")
			{
				Destroy(hit.collider.gameObject);
			}
		}
	}
	
	public void Zoom () {
		if(SniperCamera.fieldOfView == NormalView)
			SniperCamera.fieldOfView = ZoomView;
		else
			SniperCamera.fieldOfView = NormalView;
	}
}
