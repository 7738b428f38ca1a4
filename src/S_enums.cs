/*
 * Anchor choices read by PositionGUI: left, center or right horizontally, top, middle or bottom
 * vertically.
 */
using UnityEngine;

[System.Serializable]
public enum positionX{left,center,right}
[System.Serializable]
public enum positionY{top,middle,bottom}
