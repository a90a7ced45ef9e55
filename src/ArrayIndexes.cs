/*
 * Serializable class whose one field holds an array of integers.
 */
using UnityEngine;
using System;

[Serializable]
public class ArrayIndexes
{
    public int[] indexes;
}
