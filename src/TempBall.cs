using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Holds references to a ball's body and tint image; it has no behaviour of its own.
/// </summary>
public class TempBall : MonoBehaviour {
    public Rigidbody2D rb2D;
    public Image colorImage;

    void Awake () {
         
    }

    // Use this for initialization
    void Start () {
		
    }
	
    // Update is called once per frame
    void Update () {
		
    }
}
