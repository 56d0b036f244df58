using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Text helpers of the menus: a C-style formatter for the text-table lines, and the social-network
/// (Twitter) text requests.
/// The social network is a server that cannot be had here, so its requests are a plain stand-in:
/// each completes at once with no posts. Nothing is fetched, no request is ever pending, and every
/// request id reads READY with an empty result.
/// </summary>
public static class UITextControl
{
	/// <summary>
	/// State of a comment request: WAIT while it runs, READY when its result is there, ERROR when it
	/// failed.
	/// </summary>
	public enum RSTATE_
	{
		WAIT,
		READY,
		ERROR,
	}

	/// <summary>
	/// Fills the markers of fmt with args, in order. The markers:
	/// %s (text), %d (signed number), %u (unsigned number), each with an optional zero flag and
	/// width (%02d gives "07", %3s gives "  a"); "ÿÒ" (U+00FF U+00D2) text and "ÿÐ" (U+00FF U+00D0)
	/// number, the table markers that MENU_*.GetMessage decodes from "\xff\xd2" and "\xff\xd0".
	/// Arguments may be string, int, uint, ushort, short, byte or float; a float is cut toward zero
	/// for a number marker and a string goes in as written. A marker with no argument left, and any
	/// other "%" or "ÿ", stays as written; arguments beyond the markers are ignored.
	/// </summary>
	public static string Sprintf(string fmt, params object[] args)
	{
		if (fmt == null)
		{
			return string.Empty;
		}
		int argCount = (args == null) ? 0 : args.Length;
		int next = 0;
		StringBuilder sb = new StringBuilder(fmt.Length + 16);
		for (int i = 0; i < fmt.Length; i++)
		{
			// Read the marker at i: its conversion ('s', 'd' or 'u'), zero flag, width and last index.
			char conv = '\0';
			bool zero = false;
			int width = 0;
			int end = i;
			if (fmt[i] == 'ÿ' && i + 1 < fmt.Length && (fmt[i + 1] == 'Ò' || fmt[i + 1] == 'Ð'))
			{
				conv = (fmt[i + 1] == 'Ò') ? 's' : 'd';
				end = i + 1;
			}
			else if (fmt[i] == '%')
			{
				// %[0][width](s|d|u)
				int j = i + 1;
				zero = (j < fmt.Length && fmt[j] == '0');
				while (j < fmt.Length && fmt[j] >= '0' && fmt[j] <= '9')
				{
					width = width * 10 + (fmt[j] - '0');
					j++;
				}
				if (j < fmt.Length && (fmt[j] == 's' || fmt[j] == 'd' || fmt[j] == 'u'))
				{
					conv = fmt[j];
					end = j;
				}
			}
			if (conv == '\0' || next >= argCount)
			{
				sb.Append(fmt[i]);
				continue;
			}

			object arg = args[next++];
			string text;
			bool number = false;
			if (arg == null)
			{
				text = string.Empty;
			}
			else if (arg is string)
			{
				text = (string)arg;
			}
			else if (conv == 's')
			{
				text = Convert.ToString(arg, CultureInfo.InvariantCulture);
			}
			else
			{
				long value = (arg is float) ? (long)(float)arg : Convert.ToInt64(arg, CultureInfo.InvariantCulture);
				if (conv == 'u')
				{
					// As C prints a negative int through %u: its 32-bit two's complement.
					value = value & 0xFFFFFFFFL;
				}
				text = value.ToString(CultureInfo.InvariantCulture);
				number = true;
			}
			if (text.Length < width)
			{
				if (number && zero)
				{
					// Zeros go after the sign: -5 through %03d gives "-05".
					int sign = (text[0] == '-') ? 1 : 0;
					text = text.Substring(0, sign) + new string('0', width - text.Length) + text.Substring(sign);
				}
				else
				{
					text = new string(' ', width - text.Length) + text;
				}
			}
			sb.Append(text);
			i = end;
		}
		return sb.ToString();
	}

	/// <summary>
	/// Starts the fetch of the friends' posts (title screen start). Stand-in: nothing is fetched.
	/// </summary>
	public static void RequestTwitter()
	{
	}

	/// <summary>
	/// Drops the kept hashtag-search posts before a new search. Stand-in: none are kept.
	/// </summary>
	public static void RequestHashFlush()
	{
	}

	/// <summary>
	/// Starts a one-off fetch for request id: a friend's index in MiscParam.friendData, or 99 for the
	/// hashtag search. Stand-in: it completes at once with no posts.
	/// </summary>
	public static void RequestTwitterOne(int id)
	{
	}

	/// <summary>
	/// State of request id. Stand-in: READY for every id, since no request is ever pending.
	/// </summary>
	public static RSTATE_ GetCommentStatus(int id)
	{
		return RSTATE_.READY;
	}

	/// <summary>
	/// Account id in the profile blob of the engine's account service (_getComment). Empty means
	/// "not ready". Stand-in: always empty, as no account is signed in.
	/// </summary>
	public static string GetUserIDFromEngine(string info)
	{
		return string.Empty;
	}

	/// <summary>
	/// Display name in the profile blob. Stand-in: always empty.
	/// </summary>
	public static string GetUserNameFromEngine(string info)
	{
		return string.Empty;
	}

	/// <summary>
	/// Profile comment in the profile blob. Stand-in: always empty.
	/// </summary>
	public static string GetUserCommentFromEngine(string info)
	{
		return string.Empty;
	}
}
