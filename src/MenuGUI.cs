using UnityEngine;
using UnityEngine.SceneManagement;

#if UNITY_IPHONE
using UnityEngine.iOS;
#elif UNITY_ANDROID || UNITY_EDITOR
#endif 

public class MenuGUI : MonoBehaviour
{
    bool appPreparedToQuit = false;
    public string Scene1, Scene2, Scene3, Scene4, Scene5, Scene6, Scene7, Scene8, Scene9, Scene10, Scene11;
}
