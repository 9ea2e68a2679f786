using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 吸附技能: shown by an effect point of the hero's rush attack, it pulls the enemies in reach to
/// itself until the rush ends.
/// </summary>
public class AdsorbSkill : MonoBehaviour
{
    public float adsorbDistance = 3f;

    private List<Enemy> adsorbEnemys = new List<Enemy>();
    private bool isAdsorb;

    /// <summary>
    /// Starts the pull; every animation that shows this effect pulls the same way.
    /// </summary>
    public void SetAdsorbFunction(string aniName)
    {
        isAdsorb = true;
    }

    /// <summary>
    /// Lets every pulled enemy go and hides the effect.
    /// </summary>
    public void SetAdsorbEnd()
    {
        isAdsorb = false;
        for (int i = 0; i < adsorbEnemys.Count; i++)
        {
            adsorbEnemys[i].SetAdsorption(false, null);
        }
        adsorbEnemys.Clear();
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (!isAdsorb)
        {
            return;
        }
        for (int i = 0; i < LevelManger.Instance.LevelEnemys.Count; i++)
        {
            Enemy enemy = LevelManger.Instance.LevelEnemys[i];
            if (!adsorbEnemys.Contains(enemy) && enemy.GetIsCanBeAdsorption()
                && Vector3.Distance(enemy.curTransform.position, transform.position) <= adsorbDistance)
            {
                enemy.SetAdsorption(true, transform);
                adsorbEnemys.Add(enemy);
            }
        }
    }
}
