/*
 * Writes the game-over dialog's three texts, which Awake collects from its child TextMeshes; the
 * setters need Awake to have run and rely on the order objective, reward, total.
 */
using UnityEngine;

public class GameOverDialog : MonoBehaviour
{
    public DialogButton nextButton, restartButton;
    private TextMesh[] texts; // the objective, the reward and the total points

    void Awake()
    {
        texts = GetComponentsInChildren<TextMesh>();
    }

    public void SetTargetObjectiveText(string text) { texts[0].text = text; }
    public void SetRewardValue(string text) { texts[1].text = text; }
    public void SetTotalPoints(string text) { texts[2].text = text; }
    public void Hide() { gameObject.SetActive(false); }
}
