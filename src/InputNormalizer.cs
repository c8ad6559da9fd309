/*
 * Wraps the input in up to two prefix/suffix layers, each added only when a case-insensitive
 * pattern check fails.
 */
using System.Text.RegularExpressions;

sealed class InputNormalizer
{
	string input;
	InputNormalizer(string text)
	{
		input = text;
	}

	public static InputNormalizer Create(string text)
	{
		return new InputNormalizer(text);
	}

	public string Normalize()
	{
		string prefix = string.Empty;
		string suffix = string.Empty;
		// A null input makes Regex.Match throw.
		if (!Regex.Match(input, ResourceDecoder.DecodeString(-507900238), RegexOptions.IgnoreCase).Success)
		{
			prefix += ResourceDecoder.DecodeString(-507900244);
			// Suffix parts are prepended so the layers close in reverse order: prefix A+B, suffix
			// B'+A'.
			suffix = ResourceDecoder.DecodeString(-507900591) + suffix;
			if (!Regex.Match(input, ResourceDecoder.DecodeString(-507900601), RegexOptions.IgnoreCase).Success)
			{
				prefix += ResourceDecoder.DecodeString(-507900559);
				suffix = ResourceDecoder.DecodeString(-507900570) + suffix;
			}
		}
		return prefix + input + suffix;
	}
}
