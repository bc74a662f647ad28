/*
 * Empty base type for quick-time-event effect sequences such as QTEEffect1.
 */
using UnityEngine;
using DG.Tweening;

public class QTEEffect : MonoBehaviour {

}
