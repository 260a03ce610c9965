/*
 * Holds the tag strings for walls, recover items, the key, the exit, enemies and the player as
 * shared static readonly fields, which are read without any instance.
 */
using UnityEngine;

public class TagNames : MonoBehaviour
{
	public static readonly string Wall = "Wall";
	public static readonly string RecoverItem = "RecoverItem";
	public static readonly string Key = "Key";
	public static readonly string Exit = "Exit";
	public static readonly string Enemy = "Enemy";
	public static readonly string Player = "Player";
}
