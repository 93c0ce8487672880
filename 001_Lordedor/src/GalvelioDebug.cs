/*
 * Singleton MonoBehaviour that adds no members to its base.
 */
using UnityEngine;
using DrareVo.Common;

public class GalvelioDebug : NmSingletonMono<GalvelioDebug>
{
}
