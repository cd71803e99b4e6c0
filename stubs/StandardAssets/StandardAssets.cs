// Stand-in for Unity's Standard Assets: CrossPlatformInputManager and the third-person character's
// ThirdPersonCharacter and ThirdPersonUserControl.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0; }
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonUserControl : MonoBehaviour { }

    public class ThirdPersonCharacter : MonoBehaviour
    {
        public void SittingDown() { GetComponent<Animator>().SetBool("Sit", true); }

        /// <summary>Stands up and gives back what sitting took, so the next spot can be reached.</summary>
        public void Standing()
        {
            GetComponent<Animator>().SetBool("Sit", false);
            GetComponent<Collider>().enabled = true;
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<ThirdPersonUserControl>().enabled = true;
            enabled = true;
        }
    }
}
