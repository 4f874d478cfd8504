// Stand-in for Unity's UnityEngine.SceneManagement namespace, written for this project. src/ only imports it (the
// game's own FenviTor.ArmedFlyingRobotFrog.SceneManager is used instead). A namespace with no type is absent from
// the built assembly, so it holds Unity's small LoadSceneMode enum to keep the imports compiling.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }
}
