/*
 * Holds one static read-only string, KEY_WORD, and has no other members.
 */
using UnityEngine;

class ClassListImporterUtil {
	public static readonly string KEY_WORD = "???????????????";
}
