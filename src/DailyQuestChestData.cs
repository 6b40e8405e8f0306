/*
 * Serializable record pairing a chest ID with its Receive value.
 */
using System;
using UnityEngine;
using SimpleSQL;

[Serializable]
public class DailyQuestChestData
{
	public int ID;
	public int Receive;


	public DailyQuestChestData(int id, int receive)
	{
		ID = id;
		Receive = receive;
	}
}
