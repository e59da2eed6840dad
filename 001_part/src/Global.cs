/*
 * Declares the enums for leg cycle phases and motion types.
 */
using System;
using UnityEngine;

public enum LegCyclePhase{Stance,Lift,Flight,Land}
[System.Serializable]
public enum MotionType{WalkCycle,Grounded}
