using UnityEngine;

public class Magnet : MonoBehaviour {
    
    /// <summary>
    /// Must be assigned; Update reads it every frame.
    /// </summary>
    public Transform playerTransform;
	
	void Update ()
    {
        // Copy playerTransform position, magnet moves with player
        transform.position = playerTransform.position;
	}
}
