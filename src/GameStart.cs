/*
 * Startup component that runs when Unity calls Start. It first loads every XML table listed in
 * XmlObjects, then builds and registers twelve TestGood objects with ids 10001 through 10012.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
    void Start()
    {
        // Loading comes first, so every IReloadable in XmlObjects has had LoadData called before
        // any TestGood is constructed.
        LoadXml.mInstance.LoadAllXml();

        Load();
    }

    void Load()
    {
        // The ids run from 10001 to 10012 with no gaps, and each good is registered right after it
        // is built.
        TestGood goodOne = new TestGood(10001);
        goodOne.Register();

        TestGood goodTwo = new TestGood(10002);
        goodTwo.Register();

        TestGood goodThird = new TestGood(10003);
        goodThird.Register();

        TestGood goodFour = new TestGood(10004);
        goodFour.Register();

        TestGood goodFive = new TestGood(10005);
        goodFive.Register();

        TestGood goodSix = new TestGood(10006);
        goodSix.Register();

        TestGood goodSeven = new TestGood(10007);
        goodSeven.Register();

        TestGood goodEight = new TestGood(10008);
        goodEight.Register();

        TestGood goodNine = new TestGood(10009);
        goodNine.Register();

        TestGood goodTen = new TestGood(10010);
        goodTen.Register();

        TestGood goodElven = new TestGood(10011);
        goodElven.Register();

        TestGood goodTwelve = new TestGood(10012);
        goodTwelve.Register();

    }
}
