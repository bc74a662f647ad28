/*
 * Empty base type for quick-time-event effect sequences such as QTEEffect1.
 */
using UnityEngine;

public class QTEEffect : MonoBehaviour {

}
