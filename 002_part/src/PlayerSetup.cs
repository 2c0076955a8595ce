using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


public class PlayerSetup : NetworkBehaviour
	{
    [SerializeField]
	private Behaviour[] disableComponents;
	private Camera sceneCam;
	public bool host;

	// Use this for initialization
	private void Start ()
	{
        // Makes sure the correct scripts are enabled on each side.
        if(host == true)
        {
            if(Waiting.host == false)
            {
                for (int i = 0; i < disableComponents.Length; i++)
                {
                    disableComponents[i].enabled = false;
                }
            }
        } else
        {
            if (Waiting.host == true)
            {
                for (int i = 0; i < disableComponents.Length; i++)
                {
                    disableComponents[i].enabled = false;
                }
            }
        }
    }
    // This is normal code written automatically by Unity.

    private void UNetVersion()
	{

	}

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool something = false;
        return something;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }

}
