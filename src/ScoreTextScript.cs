/*
 * A floating score label: it rises at speed units per second, fades to zero over fadeTime seconds,
 * then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTextScript : MonoBehaviour {

	public Text txtMsg;

	public float fadeTime = 1.0f;

	public float speed = 1.0f;

	public CanvasGroup cg;

	private float startTime;

	private Material matTxtMsg;

	void Start () {
		startTime = Time.time;
		// Gives this label its own copy of the material, so fading it leaves other labels alone.
		matTxtMsg = txtMsg.material = new Material(txtMsg.material);
	}

	void Update () {

		this.transform.Translate (0, Time.deltaTime * speed, 0);

		float t = 1.0f - ( (Time.time - startTime) / fadeTime );
		
		cg.alpha = t;

		Color c = matTxtMsg.color;
		// The same t drives both the group alpha and the text material alpha.
		c.a = t;
		matTxtMsg.color = c;

		if ( t <= 0.0f ) {
			Destroy (this.gameObject);		
		}

	}

	public void SetTxtMsg ( string msg ) {
		txtMsg.text = msg;
	}

}
