// Stand-in for the InControl library, written from its callers: the scene component that updates
// InputManager once a frame (the engine calls Update by reflection). Put it in the first scene and keep it.
namespace InControl
{
    public class InControlManager : UnityEngine.MonoBehaviour
    {
        void Update()
        {
            InputManager.Update();
        }
    }
}
