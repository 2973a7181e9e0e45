using System;

namespace TeltaRia {
	/// <summary>
	/// Substitution code: each character in the table becomes a fixed three-character group, and
	/// DeCode maps each group back. The two switch statements must stay exact mirrors, or a round
	/// trip loses characters. DeCode's case labels must be distinct, which the compiler enforces,
	/// so each group maps back to one character.
	/// </summary>
	public class Encryption {
		public string DeCode(string vText) {
			short i = 0;
			short l = 0;
			string d = "";
			string s = "";
			// The length is held in a short, so input longer than 32767 characters makes
			// Convert.ToInt16 throw OverflowException. Encoded text is three times as long, so
			// text over 10922 characters encodes to more than DeCode can take.
			l = Convert.ToInt16(vText.Length);

			while (i < l) {
				// Input is read in groups of three. A length that is not a multiple of three makes
				// Substring throw ArgumentOutOfRangeException on the last group. An empty string
				// returns an empty string.
				d = vText.Substring(i, 3);
				switch (d) {
					case "coe":
						d = "a";
						break;
					case "wer":
						d = "b";
						break;
					case "ibq":
						d = "c";
						break;
					case "am7":
						d = "d";
						break;
					case "pm1":
						d = "e";
						break;
					case "mop":
						d = "f";
						break;
					case "9v4":
						d = "g";
						break;
					case "qu6":
						d = "h";
						break;
					case "zxc":
						d = "i";
						break;
					case "4mp":
						d = "j";
						break;
					case "f88":
						d = "k";
						break;
					case "qe2":
						d = "l";
						break;
					case "vbn":
						d = "m";
						break;
					case "qwt":
						d = "n";
						break;
					case "pl5":
						d = "o";
						break;
					case "13s":
						d = "p";
						break;
					case "c%l":
						d = "q";
						break;
					case "w$w":
						d = "r";
						break;
					case "6a@":
						d = "s";
						break;
					case "!2&":
						d = "t";
						break;
					case "(=c":
						d = "u";
						break;
					case "wvf":
						d = "v";
						break;
					case "dp0":
						d = "w";
						break;
					case "w$-":
						d = "x";
						break;
					case "vn&":
						d = "y";
						break;
					case "c*4":
						d = "z";
						break;
					case "aq@":
						d = "1";
						break;
					case "902":
						d = "2";
						break;
					case "2.&":
						d = "3";
						break;
					case "/w!":
						d = "4";
						break;
					case "|pq":
						d = "5";
						break;
					case "ml|":
						d = "6";
						break;
					case "t'?":
						d = "7";
						break;
					case ">^s":
						d = "8";
						break;
					case "<s^":
						d = "9";
						break;
					case ";&c":
						d = "0";
						break;
					case "$)c":
						d = "A";
						break;
					case "-gt":
						d = "B";
						break;
					case "|p*":
						d = "C";
						break;
					// Some groups hold a quote or backslash written with C# escapes; this literal
					// is three characters long.
					case "1\"r":
						d = "D";
						break;
					case "c>:":
						d = "E";
						break;
					case "@+x":
						d = "F";
						break;
					case "v^a":
						d = "G";
						break;
					case "]eE":
						d = "H";
						break;
					case "aP0":
						d = "I";
						break;
					case "{=1":
						d = "J";
						break;
					case "cWv":
						d = "K";
						break;
					case "cDc":
						d = "L";
						break;
					case "*,!":
						d = "M";
						break;
					case "fW\"":
						d = "N";
						break;
					case ".?T":
						d = "O";
						break;
					case "%<8":
						d = "P";
						break;
					case "@:a":
						d = "Q";
						break;
					case "&c$":
						d = "R";
						break;
					case "WnY":
						d = "S";
						break;
					case "{Sh":
						d = "T";
						break;
					case "_%M":
						d = "U";
						break;
					case "}'$":
						d = "V";
						break;
					case "QlU":
						d = "W";
						break;
					case "Im^":
						d = "X";
						break;
					case "l|P":
						d = "Y";
						break;
					case ".>#":
						d = "Z";
						break;
					case "\\\"]":
						d = "!";
						break;
					case "cY,":
						d = "@";
						break;
					case "x%B":
						d = "#";
						break;
					case "a*v":
						d = "$";
						break;
					case "'&T":
						d = "%";
						break;
					case ";%R":
						d = "^";
						break;
					case "eG_":
						d = "&";
						break;
					case "Z/e":
						d = "*";
						break;
					case "rG\\":
						d = "(";
						break;
					case "]*F":
						d = ")";
						break;
					case "@B*":
						d = "_";
						break;
					case "+Hc":
						d = "-";
						break;
					case "&|D":
						d = "=";
						break;
					case "(:#":
						d = "+";
						break;
					case "SlW":
						d = "[";
						break;
					case "'QB":
						d = "]";
						break;
					case "{D>":
						d = "{";
						break;
					case "+c%":
						d = "}";
						break;
					case "(s:":
						d = ":";
						break;
					case "^a(":
						d = ";";
						break;
					case "16.":
						d = "'";
						break;
					case "s.*":
						d = "\"";
						break;
					case "&?W":
						d = ",";
						break;
					case "GPQ":
						d = ".";
						break;
					case "SK*":
						d = "<";
						break;
					case "RL^":
						d = ">";
						break;
					case "40C":
						d = "/";
						break;
					case "?#9":
						d = "?";
						break;
					case "_?/":
						d = "\\";
						break;
					case "(_@":
						d = "|";
						break;
					case "=#B":
						d = " ";
						break;
					// A group not in the table is appended unchanged, all three characters as
					// read.
					default:
						break;
				}

				s = s + d;
				// i advances by whole groups, so it stays a multiple of three.
				i += 3;
			}

			return s;
		}
		
		public string Encode(string vText) {
			short i = 0;
			short l = 0;
			string nl = "";
			string s = "";
			l = Convert.ToInt16(vText.Length);
			while (i < l) {
				// One character per step, each replaced by a three-character group; "ab" gives the
				// six-character "coewer".
				nl = vText.Substring(i, 1);
				i++;

				switch (nl) {
					case "a":
						nl = "coe";
						break;
					case "b":
						nl = "wer";
						break;
					case "c":
						nl = "ibq";
						break;
					case "d":
						nl = "am7";
						break;
					case "e":
						nl = "pm1";
						break;
					case "f":
						nl = "mop";
						break;
					case "g":
						nl = "9v4";
						break;
					case "h":
						nl = "qu6";
						break;
					case "i":
						nl = "zxc";
						break;
					case "j":
						nl = "4mp";
						break;
					case "k":
						nl = "f88";
						break;
					case "l":
						nl = "qe2";
						break;
					case "m":
						nl = "vbn";
						break;
					case "n":
						nl = "qwt";
						break;
					case "o":
						nl = "pl5";
						break;
					case "p":
						nl = "13s";
						break;
					case "q":
						nl = "c%l";
						break;
					case "r":
						nl = "w$w";
						break;
					case "s":
						nl = "6a@";
						break;
					case "t":
						nl = "!2&";
						break;
					case "u":
						nl = "(=c";
						break;
					case "v":
						nl = "wvf";
						break;
					case "w":
						nl = "dp0";
						break;
					case "x":
						nl = "w$-";
						break;
					case "y":
						nl = "vn&";
						break;
					case "z":
						nl = "c*4";
						break;
					case "1":
						nl = "aq@";
						break;
					case "2":
						nl = "902";
						break;
					case "3":
						nl = "2.&";
						break;
					case "4":
						nl = "/w!";
						break;
					case "5":
						nl = "|pq";
						break;
					case "6":
						nl = "ml|";
						break;
					case "7":
						nl = "t'?";
						break;
					case "8":
						nl = ">^s";
						break;
					case "9":
						nl = "<s^";
						break;
					case "0":
						nl = ";&c";
						break;
					case "A":
						nl = "$)c";
						break;
					case "B":
						nl = "-gt";
						break;
					case "C":
						nl = "|p*";
						break;
					case "D":
						nl = "1\"r";
						break;
					case "E":
						nl = "c>:";
						break;
					case "F":
						nl = "@+x";
						break;
					case "G":
						nl = "v^a";
						break;
					case "H":
						nl = "]eE";
						break;
					case "I":
						nl = "aP0";
						break;
					case "J":
						nl = "{=1";
						break;
					case "K":
						nl = "cWv";
						break;
					case "L":
						nl = "cDc";
						break;
					case "M":
						nl = "*,!";
						break;
					case "N":
						nl = "fW\"";
						break;
					case "O":
						nl = ".?T";
						break;
					case "P":
						nl = "%<8";
						break;
					case "Q":
						nl = "@:a";
						break;
					case "R":
						nl = "&c$";
						break;
					case "S":
						nl = "WnY";
						break;
					case "T":
						nl = "{Sh";
						break;
					case "U":
						nl = "_%M";
						break;
					case "V":
						nl = "}'$";
						break;
					case "W":
						nl = "QlU";
						break;
					case "X":
						nl = "Im^";
						break;
					case "Y":
						nl = "l|P";
						break;
					case "Z":
						nl = ".>#";
						break;
					case "!":
						nl = "\\\"]";
						break;
					case "@":
						nl = "cY,";
						break;
					case "#":
						nl = "x%B";
						break;
					case "$":
						nl = "a*v";
						break;
					case "%":
						nl = "'&T";
						break;
					case "^":
						nl = ";%R";
						break;
					case "&":
						nl = "eG_";
						break;
					case "*":
						nl = "Z/e";
						break;
					case "(":
						nl = "rG\\";
						break;
					case ")":
						nl = "]*F";
						break;
					case "_":
						nl = "@B*";
						break;
					case "-":
						nl = "+Hc";
						break;
					case "=":
						nl = "&|D";
						break;
					case "+":
						nl = "(:#";
						break;
					case "[":
						nl = "SlW";
						break;
					case "]":
						nl = "'QB";
						break;
					case "{":
						nl = "{D>";
						break;
					case "}":
						nl = "+c%";
						break;
					case ":":
						nl = "(s:";
						break;
					case ";":
						nl = "^a(";
						break;
					case "'":
						nl = "16.";
						break;
					case "\"":
						nl = "s.*";
						break;
					case ",":
						nl = "&?W";
						break;
					case ".":
						nl = "GPQ";
						break;
					case "<":
						nl = "SK*";
						break;
					case ">":
						nl = "RL^";
						break;
					case "/":
						nl = "40C";
						break;
					case "?":
						nl = "?#9";
						break;
					case "\\":
						nl = "_?/";
						break;
					case "|":
						nl = "(_@";
						break;
					case " ":
						nl = "=#B";
						break;
					// A character missing from the table, such as a tab, a newline or a non-ASCII
					// letter, is copied as a single character. The output is then no longer in
					// groups of three, which DeCode relies on.
					default:
						break;
				}

				s = s + nl;
			}

			return s;
		}
	}
}
