using UnityEngine;

/// <summary>
/// Escape pauses and resumes the game. While paused, time stops and the weapons and switchers
/// ignore their input.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public bool Paused;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Paused = !Paused;
            Time.timeScale = Paused ? 0f : 1f;
        }
    }
}
