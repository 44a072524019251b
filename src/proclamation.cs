using UnityEngine;

// The notice panel on "UI/proclamation": shown once the run goes past the last floor (LIMITED_LEVEL).
public class proclamation : MonoBehaviour {
}
