/*
 * Checks that the first Forever object survives a level load while a rebuilt copy ends destroyed;
 * tests share static engine state, so run serially.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ForeverTests {
	[Fact]
	public void KeptAcrossLevelLoadsWhileTheReloadedCopyDestroysItself () {
		var first = Example.Level1();
		Application.LoadLevel(2);
		var copy = Example.Level1();
		Assert.True(first);
		Assert.False(copy);
		Assert.Same(first.GetComponent<Forever>(), Forever.newf);
	}
}
