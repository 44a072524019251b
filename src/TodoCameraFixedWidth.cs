/*
 * Sizes the orthographic camera once so that it shows m_width world units across.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class TodoCameraFixedWidth : MonoBehaviour
{

    private Camera m_camera;

    public float m_width = 640f;

    // Use this for initialization
    void Awake()
    {
        m_camera = GetComponent<Camera>();
    }
    void Start()
    {
        if (m_camera == null)
            return;
        // orthographicSize is half the view height, so 640 on a 1920×1080 screen gives 180.
        m_camera.orthographicSize = m_width * Screen.height / Screen.width / 2;
    }
}
