/*
 * Declares Lucky3, an empty class with no members or behavior.
 */
using UnityEngine;
public class Lucky3
{

}
