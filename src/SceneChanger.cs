/*
 * Loads the named scene at once in single mode, replacing open scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// シーン遷移
/// </summary>
public class SceneChanger : MonoBehaviour
{
	public void ImmidiateChangeScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}
}
