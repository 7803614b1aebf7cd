/*
 * Shows the standby screen in the InGame context and wires its start button to Context.StartGame,
 * adding the listener on enable and removing it on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using Fennerel;

public class StandbyUI : ElementViewComponent<InGame>
{
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    [SerializeField] private Button _startButton;

    private void OnEnable()
    {
        _startButton.onClick.AddListener(() => StartGame());
    }

    private void OnDisable()
    {
        _startButton.onClick.RemoveAllListeners();
    }
    
    private void StartGame()
    {
        Context.StartGame();
    }
}
