/*
 * Declares an empty plain class with no fields, methods or base type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChuanShanJiaRewardAD 
{
}
