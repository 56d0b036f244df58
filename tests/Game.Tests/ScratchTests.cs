using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchTests
{
	private readonly ITestOutputHelper o;
	public ScratchTests(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Scratch()
	{
		Global.SetPlayerParam(new PlayerParam());
		PlayerParam.GetPlayerParam.ShopID = PlayerParam.eShopType.CE002_S1;
		PlayerParam.GetPlayerParam.Neku.Yen = 5000;
		Run.Boot("UI_Shop");
		Run.Frames(360);
		int f = EngineLoop.Frame + 1;
		float x0=560,y0=556,x1=880,y1=300; int hold=12;
		Input.AddEvent(f, "down", x0, 640 - y0);
		for (int i = 1; i <= 4; i++) Input.AddEvent(f + hold + i, "move", x0 + (x1 - x0) * i / 4, 640 - (y0 + (y1 - y0) * i / 4));
		Input.AddEvent(f + hold + 6, "up", x1, 640 - y1);
		Run.Frames(40);
		foreach (string l in EngineLoop.ScreenDump()) if (l.Contains("ItemIcon")) o.WriteLine(l);
		Run.Frames(2);
		foreach (string l in EngineLoop.Log.Skip(5)) o.WriteLine(l);
		foreach (string l in EngineLoop.ScreenDump()) o.WriteLine(l);
	}
}
