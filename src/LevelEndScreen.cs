/*
 * Shows the level-end screen in the InGame context and wires its restart button to
 * Context.RestartGame. The listener is added on enable and removed on disable, so enable cycles
 * never stack handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using Fennerel;

public class LevelEndScreen : ElementViewComponent<InGame>
{
    [SerializeField] private Text _coinText;
    [SerializeField] private Text _comboText;
    [SerializeField] private Text _scoreText;
    [SerializeField] private Button _restartButton;

    private void OnEnable()
    {
        _restartButton.onClick.AddListener(()=> OnRestartButtonClicked());
    }

    private void OnDisable()
    {
        _restartButton.onClick.RemoveAllListeners();
    }

    private void OnRestartButtonClicked()
    {
        Context.RestartGame();
    }
    
}
