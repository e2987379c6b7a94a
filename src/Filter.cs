/*
 * Serializable filter entry holding its type, selected flag and name.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Filter
{
    public FilterType type;
    public bool isSelected;
    public string name;
}
