/*
 * Runs a five-card carousel in which card i sits in slot (i + firstIndex) % 5, and slot 2 is the
 * centre. Before and Next shift firstIndex by one. They then tween every card to its new slot's x
 * position and scale, and UpdateDisplay restacks the cards and fades their backgrounds. The click
 * handlers share the changeTime cooldown, which Update counts down. While it is above zero,
 * further rotations are refused. Each handler hides the old centre card's highlight and turns it
 * back on after the move, for whichever card is then centred.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PanelParadiseLost : MonoBehaviour
{
    public Transform[] tfPetCard;
    public GameObject[] goUnSelect;
    public GameObject[] goSelect;
    public Image[] imgBg;
    /// <summary>
    /// Per-slot x positions, running left to right. Slot 2 is the centre and is the only slot at
    /// full scale in cardScale.
    /// </summary>
    private float[] cardX = new float[] { -12.2f, -6.4f, 0.1f, 6.8f, 12.4f };
    private float[] cardScale = new float[] { 0.8f, 0.9f, 1f, 0.9f, 0.8f };
    /// <summary>
    /// Rotation offset, kept in 0..4. The centred card is (7 - firstIndex) % 5, which is (2 -
    /// firstIndex) mod 5 kept non-negative. With firstIndex 1 this is card 1, because (1 + 1) % 5 =
    /// 2.
    /// </summary>
    private int firstIndex;
    /// <summary>
    /// Cooldown in seconds. A single step sets 0.5 and a two-step move sets 1, matching the 0.5 s
    /// tweens.
    /// </summary>
    private float changeTime;
    // Use this for initialization
    void Awake()
    {
        firstIndex = 0;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (changeTime > 0)
        {
            changeTime -= Time.deltaTime;
        }
    }

    public void OnClickBefore()
    {
        if (changeTime > 0)
        {
            return;
        }
        changeTime = 0.5f;
        // The highlight is hidden before rotating. The delayed callback reads firstIndex after
        // Before has changed it, so it turns on the new centre card's highlight, not the old one.
        goSelect[(7 - firstIndex) % 5].SetActive(false);
        Before();
        StartCoroutine(WaitAWhile(delegate
        {
            goSelect[(7 - firstIndex) % 5].SetActive(true);
        }, 0.45f));
    }

    public void OnClickNext()
    {
        if (changeTime > 0)
        {
            return;
        }
        changeTime = 0.5f;
        goSelect[(7 - firstIndex) % 5].SetActive(false);
        Next();
        StartCoroutine(WaitAWhile(delegate
        {
            goSelect[(7 - firstIndex) % 5].SetActive(true);
        }, 0.45f));
    }

    public void OnClickCard(int index)
    {
        // Maps the clicked card to its current slot. Slots 1 and 3 are one step from the centre,
        // and slots 0 and 4 are two steps away. For example, slot 0 plus two Before steps reaches
        // slot 2.
        switch ((index + firstIndex) % 5)
        {
            case 0:
                //右移
                if (changeTime > 0)
                {
                    return;
                }
                // One second covers both 0.5 s steps. MoveTwice turns the highlight back on
                // itself.
                changeTime = 1f;
                goSelect[(7 - firstIndex) % 5].SetActive(false);
                StartCoroutine(MoveTwice(delegate
                {
                    Before();
                }));
                break;
            case 1:
                OnClickBefore();
                break;
            case 2:
                OnClickStart();
                break;
            case 3:
                OnClickNext();
                break;
            case 4:
                //左移
                if (changeTime > 0)
                {
                    return;
                }
                changeTime = 1f;
                goSelect[(7 - firstIndex) % 5].SetActive(false);
                StartCoroutine(MoveTwice(delegate
                {
                    Next();
                }));
                break;
        }
    }

    public void OnClickBack()
    {
        // Goes back to chapter selection, playing the exit sound before swapping the panels.
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectChapter);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelParadiseLost);
    }

    public void OnClickStart()
    {

    }

    void Before()
    {
        // Adds one to every card's slot, so each card moves one place right and slot 4 wraps to 0.
        firstIndex = (firstIndex + 1) % 5;
        UpdateDisplay();
        for (int i = 0; i < tfPetCard.Length; i++)
        {
            tfPetCard[i].DOMoveX(cardX[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleX(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleY(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
        }
    }

    void Next()
    {
        // Adding 4 mod 5 is the same as subtracting one, so every card moves one slot left.
        firstIndex = (firstIndex + 4) % 5;
        UpdateDisplay();
        for (int i = 0; i < tfPetCard.Length; i++)
        {
            tfPetCard[i].DOMoveX(cardX[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleX(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleY(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
        }
    }

    IEnumerator WaitAWhile(System.Action function, float t)
    {
        yield return new WaitForSeconds(t);
        function();
    }

    IEnumerator MoveTwice(System.Action function)
    {
        // Runs the step and waits out its 0.5 s tween, then runs it again. After another 0.45 s it
        // shows the highlight of whichever card is now centred.
        function();
        yield return new WaitForSeconds(0.5f);
        function();
        yield return new WaitForSeconds(0.45f);
        goSelect[(7 - firstIndex) % 5].SetActive(true);
    }

    void UpdateDisplay()
    {
        // Gives higher sibling indices to cards nearer the centre, so the centred card draws over
        // its neighbours and they draw over the outer cards.
        tfPetCard[(7 - firstIndex) % 5].SetSiblingIndex(3);
        tfPetCard[(6 - firstIndex) % 5].SetSiblingIndex(2);
        tfPetCard[(8 - firstIndex) % 5].SetSiblingIndex(2);
        tfPetCard[(5 - firstIndex) % 5].SetSiblingIndex(1);
        tfPetCard[(9 - firstIndex) % 5].SetSiblingIndex(1);
        // Background alpha grows with distance from the centre: 0 for the centred card, 0.25 for
        // its neighbours and 0.5 at the edges. Every imgBg entry must carry a CanvasGroup.
        imgBg[(5 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0.5f;
        imgBg[(6 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0.25f;
        imgBg[(7 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0f;
        imgBg[(8 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0.25f;
        imgBg[(9 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0.5f;
    }
}
