/*
 * Shows or hides the pause dialog and sets its objective text, which is the child TextMesh that
 * Awake finds by the name pause_objective_text.
 */
using UnityEngine;

public class GamePauseDialog : MonoBehaviour
{
    public DialogButton pause_resume_button, pause_quit_button, pause_restart_button;
    private TextMesh objectiveText;

    void Awake()
    {
        foreach (TextMesh text in GetComponentsInChildren<TextMesh>())
            if (text.name == "pause_objective_text") objectiveText = text;
    }

    public void SetTargetObjectiveText(string text) { objectiveText.text = text; }
    public void Show() { gameObject.SetActive(true); }
    public void Hide() { gameObject.SetActive(false); }
}
