/*
 * Defines four compass directions as an enum, listed in clockwise order.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Direction { North, East, South, West }
