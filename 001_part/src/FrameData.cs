/*
 * An UpdateableObject subclass that adds no members of its own.
 */
using UnityEngine;

public class FrameData : UpdateableObject
{
	
}
