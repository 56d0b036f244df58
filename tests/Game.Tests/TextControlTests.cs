/*
 * Checks that UITextControl.Sprintf fills printf-style markers from its arguments in order, and
 * that the social request helpers finish at once with empty results. For %u, -1 is expected as
 * 4294967295, its 32-bit unsigned reading, and a lone % with no letter after it stays as plain
 * text.
 */
using Xunit;

public class TextControlTests
{
	[Theory]
	[InlineData("%s-%s", "ab", 7, "ab-7")]
	[InlineData("%d/%u", -3, -1, "-3/4294967295")]
	[InlineData("%02d:%02d", (byte)5, (ushort)12, "05:12")]
	[InlineData("%03d|%4s", (short)-5, "x", "-05|   x")]
	[InlineData("ÿÒ [#FF0000]ÿÐ", "ATK", 12u, "ATK [#FF0000]12")]
	[InlineData("ÿÐ%d 100%", 2.9f, 4u, "24 100%")]
	public void SprintfFillsEachMarkerInOrder(string fmt, object a, object b, string expected)
	{
		Assert.Equal(expected, UITextControl.Sprintf(fmt, a, b));
	}

	[Fact]
	public void SprintfKeepsAMarkerWithNoArgumentLeft()
	{
		// A marker with no argument left is kept as written. In the next case, arguments with no
		// marker to fill are dropped.
		Assert.Equal("1 %d ÿÐ", UITextControl.Sprintf("%d %d ÿÐ", 1));
		Assert.Equal("menu_bdgSys_E PAGE", UITextControl.Sprintf("menu_bdgSys_E PAGE", 1u, 2u));
	}

	[Fact]
	public void SocialRequestsCompleteAtOnceWithNoPosts()
	{
		UITextControl.RequestHashFlush();
		UITextControl.RequestTwitterOne(99);
		// The status is READY right after the request, with no frames run in between.
		Assert.Equal(UITextControl.RSTATE_.READY, UITextControl.GetCommentStatus(99));
		Assert.Equal("", UITextControl.GetUserIDFromEngine(null));
		Assert.Equal("", UITextControl.GetUserCommentFromEngine(""));
	}
}
