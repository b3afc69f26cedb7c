// Stand-in for the Standard Assets FirstPersonController, not the real one: only the wall-running flags that Player reads.
// Its movement and mouse look are not rebuilt.
namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : UnityEngine.MonoBehaviour
    {
        public bool rightWall;
        public bool wallRunning;
    }
}
