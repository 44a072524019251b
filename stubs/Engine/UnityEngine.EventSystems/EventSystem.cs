// Stands in for the Unity engine's UnityEngine.EventSystems namespace, which the scripts import
// and do not use; UI clicks come from the host.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
