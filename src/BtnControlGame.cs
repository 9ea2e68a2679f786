using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Routes taps on the in-level buttons (skills, auto mode, pause) to the GamePanel beside it.
/// </summary>
public class BtnControlGame : MonoBehaviour
{
    public Button[] btnSkill;
    public Button btnAutomatic;
    public Button btnPause;

    private GamePanel gamePanel;

    /// <summary>
    /// Each skill button is registered with its index, which GamePanel.OnClickSkill takes.
    /// </summary>
    void Start()
    {
        gamePanel = GetComponent<GamePanel>();
        for (int i = 0; i < btnSkill.Length; i++)
        {
            EventTriggerListener.Get(btnSkill[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
        EventTriggerListener.Get(btnAutomatic.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnPause.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        int _index = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == btnAutomatic.gameObject)
        {
            gamePanel.OnClickAutomatic();
        }
        else if (go == btnPause.gameObject)
        {
            gamePanel.OnClickPause();
        }
        else if (_index < btnSkill.Length && go == btnSkill[_index].gameObject)
        {
            gamePanel.OnClickSkill(_index);
        }
    }

    /// <summary>
    /// Called when every control is let go. These buttons act on a click, so no press is held
    /// here; only the pads that GamePanel resets after this call keep one.
    /// </summary>
    public void OnClickButtonUp()
    {
    }
}
