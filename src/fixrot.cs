/*
 * Keeps the object's starting rotation, reapplying it after each frame's updates.
 */
using UnityEngine;

public class fixrot : MonoBehaviour {
 
 public Quaternion rotation;

 public virtual void Awake(){
     rotation = transform.rotation;
 }

 public virtual void LateUpdate(){
     transform.rotation = rotation;     
 }
 
}
