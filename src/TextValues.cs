public partial class TextValues
{
	/// <summary>
	/// Splits on single spaces and reads the tokens in groups of three, appending one character per
	/// group; if the token count is not a multiple of three, a tokens[index + 1] or tokens[index +
	/// 2] read throws IndexOutOfRangeException.
	/// </summary>
	public static string DecodeTokens(string encoded)
	{
		string result = string.Empty;
		double pi = 3.1415;
		int roundedPi = (int)System.Math.Round(pi);
		char[] separators = new char[1];
		separators[0] = ' ';
		string[] tokens = encoded.Split(separators);
		int last = tokens.GetUpperBound(0);

		for (int index = 0; index <= last; index = checked(index + 3))
		{
			// roundedPi is 3, so this branch runs when the third token equals 99. Here the
			// character code is the first token plus 255, rounded, times ParityFactor of the
			// second token; otherwise it is the first token times that factor.
			if (checked((double)Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(tokens[index + 2]) / (double)roundedPi == 11d * roundedPi))
			{
				result = result + char.ConvertFromUtf32(checked((int)System.Math.Round(Microsoft.VisualBasic.CompilerServices.Conversions.ToDouble(tokens[index]) + 255d) * ParityFactor(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(tokens[index + 1]))));
			}
			else
			{
				result = result + char.ConvertFromUtf32(checked(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(tokens[index]) * ParityFactor(Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(tokens[index + 1]))));
			}
		}

		return result;
	}

	/// <summary>
	/// Returns 2 for even and 1 for odd: for 6, 6/2d is 3 and matches its rounding, but for 7, 3.5
	/// rounds to 4 and does not.
	/// </summary>
	public static int ParityFactor(int value)
	{
		int factor;

		if (value / 2d == checked((int)System.Math.Round(value / 2d)))
		{
			factor = 2;
		}
		else
		{
			factor = 1;
		}

		return factor;
	}
}
