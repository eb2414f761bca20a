/*
 * Shuffles lists in place with the Fisher–Yates method, one identical overload per element type.
 */
using System.Collections.Generic;
using UnityEngine;

public class Utils
{
    public static void Shuffle(List<GameReferrer.Categories> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            // Random.Range with ints excludes the maximum, so n runs from 0 to i inclusive; for
            // three items, index 2 swaps with 0–2, then index 1 with 0–1.
            int n = Random.Range(0, i + 1);
            GameReferrer.Categories temp = list[i];
            list[i] = list[n];
            list[n] = temp;
        }
    }

    public static void Shuffle(List<GameData.DateOption> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int n = Random.Range(0, i + 1);
            GameData.DateOption temp = list[i];
            list[i] = list[n];
            list[n] = temp;
        }
    }

    public static void Shuffle(List<MapQuizScript.LocationData> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int n = Random.Range(0, i + 1);
            MapQuizScript.LocationData temp = list[i];
            list[i] = list[n];
            list[n] = temp;
        }
    }
}
