using UnityEngine;
using System.Collections.Generic;

// Per-level list of every enemy's health script, filled by Enemy_Health.Start.
public class Enemy_Manager : MonoBehaviour
{
	static Enemy_Manager _instance;
	public static Enemy_Manager Instance { get { return _instance; } }

	public List<Enemy_Health> healthScripts = new List<Enemy_Health>();

	void Awake()
	{
		_instance = this;
	}
}
