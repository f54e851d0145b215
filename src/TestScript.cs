/*
 * Unity test behaviour with helpers that log a list and the overlap of interval pairs through
 * DebugInfo; Start fills a local list with 1 to 15 and creates a LevelPRNG seeded with 55.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        List<int> voronoiTest = new List<int>();
        voronoiTest.Add(1);
        voronoiTest.Add(2);
        voronoiTest.Add(3);
        voronoiTest.Add(4);
        voronoiTest.Add(5);
        voronoiTest.Add(6);
        voronoiTest.Add(7);
        voronoiTest.Add(8);
        voronoiTest.Add(9);
        voronoiTest.Add(10);
        voronoiTest.Add(11);
        voronoiTest.Add(12);
        voronoiTest.Add(13);
        voronoiTest.Add(14);
        voronoiTest.Add(15);
        ILevelPRNG rng = new LevelPRNG(55);
	}

	/// <summary>
	/// Joins the items with a comma after each one, so 1, 2, 3 logs "1,2,3,"; nothing is built when
	/// debugging is off.
	/// </summary>
	void printList(List<int> list)
    {
        if (!DebugInfo.isDebug())
        {
            return;
        }
        string test = string.Empty;
        for(int i = 0; i < list.Count; i++)
        {
            test += list[i] + ",";
        }
        DebugInfo.normal(test);
    }

	/// <summary>
	/// Checks (5,10) against eight intervals: touching at each end, contained, overlapping past the
	/// end or the start, disjoint on each side, and one given high to low.
	/// </summary>
	void intervalTest()
	{
		IIntervalSP test1 = new IntervalSP(5, 10);
		IIntervalSP test2 = new IntervalSP(2, 5);
		IIntervalSP test3 = new IntervalSP(10, 12);
		IIntervalSP test4 = new IntervalSP(6, 7);
		IIntervalSP test5 = new IntervalSP(8, 11);
		IIntervalSP test6 = new IntervalSP(4, 7);
		IIntervalSP test7 = new IntervalSP(-5, -10);
		IIntervalSP test8 = new IntervalSP(3, 4);
		IIntervalSP test9 = new IntervalSP(11, 12);

		printInfo(test1, test2);
		printInfo(test1, test3);
		printInfo(test1, test4);
		printInfo(test1, test5);
		printInfo(test1, test6);
		printInfo(test1, test7);
		printInfo(test1, test8);
		printInfo(test1, test9);
	}

	/// <summary>
	/// basicIntersect returns a value logged as the length and reports the overlap through start
	/// and end; the debug check skips the call and logging when debugging is off.
	/// </summary>
	void printInfo(IIntervalSP int1, IIntervalSP int2)
	{
		if (!DebugInfo.isDebug())
		{
			return;
		}
		float start, end;
		float result = int1.basicIntersect(int2, out start, out end);
		DebugInfo.normal("int1: (" + int1.getStart() + "," + int1.getEnd() + ")");
		DebugInfo.normal("int2: (" + int2.getStart() + "," + int2.getEnd() + ")");
		DebugInfo.normal("result: (" + start + "," + end + ") length: " + result);
		DebugInfo.normal("---------------------------------------------");
	}
}
