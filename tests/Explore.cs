using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

public class Explore
{
	readonly ITestOutputHelper o;
	public Explore(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Look()
	{
		Host host = Play.Wave(3, 1);
		o.WriteLine(string.Join(", ", Enemy_Manager.Instance.healthScripts.Select(h => h.name + " " + h.gameObject.activeSelf + " " + h.transform.position + " " + h.CurHealth)));
		for (int i = 0; i < 10; i++)
		{
			host.Wait(1);
			foreach (var n in new[] { "BigZombie", "Walker" })
			{
				var h = Enemy_Manager.Instance.healthScripts.First(x => x.name == n);
				o.WriteLine(i + " " + n + " " + h.gameObject.activeSelf + " " + h.transform.position + " " + h.Controller.State);
			}
		}
		o.WriteLine(host.Run("show"));
	}
}
