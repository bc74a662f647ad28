/*
 * MonoBehaviour that copies the static isFalse flag in Start, then waits 1000 seconds and, only if
 * that copy is true, constructs NaoCan1 to NaoCan8, YouBing1 to YouBing6 and Caole1 to Caole9 in
 * turn into three fields, pausing ten seconds after each. Along the way it calls one NaoCan
 * method, one YouBing method, one Caole method and ToString, discarding the results. Changing
 * isFalse after Start has no effect on an instance already started.
 */
using System.Collections;
using UnityEngine;

public class SBManager : MonoBehaviour
{
    private NaoCanManager naocan;
    private YouBingManager youbing;
    private CaoleManager caole;
    private bool isYong;
    public static bool isFalse;
    // Use this for initialization
    void Start()
    {
        // The coroutine suspends at its first statement, so isYong is set long before the
        // coroutine reads it.
        StartCoroutine(IE());
        isYong = false;//初始化，判断是否无用
        // Replaces the false just written; only this per-instance copy is checked later.
        isYong = isFalse;
    }

    IEnumerator IE()
    {
        // WaitForSeconds uses scaled time, so Time.timeScale = 0 stretches this wait indefinitely.
        yield return new WaitForSeconds(1000);
        if (isYong)
        {
            naocan = new NaoCan1();
            yield return new WaitForSeconds(10);

            naocan = new NaoCan2();
            yield return new WaitForSeconds(10);

            naocan = new NaoCan3();
            yield return new WaitForSeconds(10);

            naocan = new NaoCan4();
            yield return new WaitForSeconds(10);

            naocan = new NaoCan5();
            yield return new WaitForSeconds(10);

            naocan = new NaoCan6();
            yield return new WaitForSeconds(10);

            naocan = new NaoCan7();
            yield return new WaitForSeconds(10);

            naocan = new NaoCan8();
            naocan.NaoCanFun1(1, 1);
            yield return new WaitForSeconds(10);

            youbing = new YouBing1();
            yield return new WaitForSeconds(10);

            youbing = new YouBing2();
            yield return new WaitForSeconds(10);

            youbing = new YouBing3();
            yield return new WaitForSeconds(10);

            youbing = new YouBing4();
            yield return new WaitForSeconds(10);

            youbing = new YouBing5();
            yield return new WaitForSeconds(10);

            youbing = new YouBing6();
            yield return new WaitForSeconds(10);

            // YouBing1 is constructed a second time here, and its empty first method is called.
            youbing = new YouBing1();
            youbing.YouBingFun_1();
            yield return new WaitForSeconds(10);

            caole = new Caole1();
            yield return new WaitForSeconds(10);

            caole = new Caole2();
            yield return new WaitForSeconds(10);

            caole = new Caole3();
            yield return new WaitForSeconds(10);

            caole = new Caole4();
            yield return new WaitForSeconds(10);

            caole = new Caole5();
            yield return new WaitForSeconds(10);

            caole = new Caole6();
            yield return new WaitForSeconds(10);

            caole = new Caole7();
            yield return new WaitForSeconds(10);

            caole = new Caole8();
            yield return new WaitForSeconds(10);

            caole = new Caole9();
            caole.CaoleFun1();
            yield return new WaitForSeconds(10);

            // Counting 24 ten-second pauses after the 1000-second wait, this runs about 1240
            // seconds after Start.
            caole.ToString();
        }
    }
}
