using UnityEngine.SceneManagement;

public class LoadingScene
{
    public static void SceneLoad(string _name)
    {
        SceneManager.LoadScene(_name);
    }
}
