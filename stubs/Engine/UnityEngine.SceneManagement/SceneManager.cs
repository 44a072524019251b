// Stands in for the Unity engine's UnityEngine.SceneManagement namespace, which the scripts import
// and do not use; scenes are loaded through Application.LoadLevel.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
