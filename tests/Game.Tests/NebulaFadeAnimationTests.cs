using System;
using UnityEngine;
using Xunit;

// Needs in the build: NebulaFadeAnimation, the NGUI stand-in (stubs/Plugins/NGUI: TweenAlpha) and the engine stand-in's
// frame loop and SpriteRenderer. The engine's state is process-wide, so it sits in the non-parallel collection.
[Collection("PersistentDataPath")]
public class NebulaFadeAnimationTests : IDisposable
{
	public NebulaFadeAnimationTests() { EngineHost.Reset(); }
	public void Dispose() { EngineHost.Reset(); }

	[Fact]
	public void SwitchFadesAnOpaqueNebulaOutOver25SecondsAndBackInOver5()
	{
		var go = new GameObject("nebula");
		var sprite = go.AddComponent<SpriteRenderer>();
		sprite.color = Color.white;
		go.AddComponent<TweenAlpha>();
		var nebula = go.AddComponent<NebulaFadeAnimation>();
		EngineHost.Step();

		nebula.SwitchFadeAnimation();
		EngineHost.RunFor(12.5f);
		Assert.InRange(sprite.color.a, 0.45f, 0.55f);
		EngineHost.RunFor(13f);
		Assert.Equal(0f, sprite.color.a);

		nebula.SwitchFadeAnimation();
		EngineHost.RunFor(2.5f);
		Assert.InRange(sprite.color.a, 0.4f, 0.6f);
		EngineHost.RunFor(3f);
		Assert.Equal(1f, sprite.color.a);
		Assert.Empty(EngineHost.Exceptions);
	}
}
