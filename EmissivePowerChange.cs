/*
 * Makes an object glow when the player touches it. Awake puts it on the trigger layer, and Start
 * reads the material's starting _EmissivePower. Once a player-layer collider enters, Update raises
 * the power by speed per second up to maxPower, then stops and disables the component.
 */
using UnityEngine;

public class EmissivePowerChange : MonoBehaviour 
{
    private Material mMaterail;
    private float powerInMaterial;
    public bool isChanging = false;

    public float maxPower = 1f;
    public float speed = 1f;
    // Use this for initialization
    void Awake()
    {
        this.gameObject.layer = PhysicsLayer.TRIGGER;
    }

    void Start () 
    {
        mMaterail = renderer.material;
        if(mMaterail == null)
        {
            enabled = false;
        }
        else if (mMaterail.HasProperty("_EmissivePower"))
        {
            powerInMaterial = mMaterail.GetFloat("_EmissivePower");    
        }
        else
        {
            enabled = false;
        }

	}
	
	// Update is called once per frame
	void Update () 
    {
	    if(isChanging)
        {
            powerInMaterial += speed * Time.deltaTime;
            // Overshoot is clamped. For example, power 0.95 with speed 1 and a 0.1 s frame gives
            // 1.05, which is set to maxPower 1.
            if(powerInMaterial>maxPower)
            {
                powerInMaterial = maxPower;
                isChanging = false;
                enabled = false;
            }

            mMaterail.SetFloat("_EmissivePower", powerInMaterial);
        }

	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == PhysicsLayer.PLAYER)
        {
            isChanging = true;
        }
    }
}
