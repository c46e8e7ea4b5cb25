using UnityEngine;
using UnityEngine.SceneManagement;

#if UNITY_IPHONE
using UnityEngine.iOS;
#elif UNITY_ANDROID || UNITY_EDITOR
#endif 

public class MenuGUI2 : MonoBehaviour
{
}
