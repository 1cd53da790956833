/*
 * Each frame sets the buoyancy effector's flow to the device's sideways tilt, so tilting pushes
 * floating bodies.
 */
using UnityEngine;

[System.Serializable]
public class WaterFlow : MonoBehaviour
{
  private BuoyancyEffector2D buoyancy;

  public virtual void Start()
  {
    buoyancy = (BuoyancyEffector2D)GetComponent(typeof(BuoyancyEffector2D));
  }

  public virtual void Update()
  {
    buoyancy.flowMagnitude = Input.acceleration.x;
  }
}
