/*
 * A MonoBehaviour that attaches one arbitrary object, Data, to a game object.
 */
using UnityEngine;

public class UserData : MonoBehaviour
{
	public object Data;
}
