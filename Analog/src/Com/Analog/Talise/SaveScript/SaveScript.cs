/*
 * Turns the steps recorded in Api.Instance.ScriptSteps into a Python, Matlab or C file that
 * replays them against the board at ScriptAddress and ScriptPort. The Generate methods ask for a
 * path and write nothing on cancel; the Write methods take the path directly. Each format wraps
 * its own preamble around Body, which turns a step without a method into a header comment and any
 * other step into a call built by CallLines, with Value rendering the arguments. The output shows
 * whatever the Api holds at the moment of the call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Analog.Generic;
using TaliseApiCommands;
using Views;

namespace Com.Analog.Talise.SaveScript
{
    /// <summary>
    /// Writes the programming sequence that the Api recorded during the last Program run as a Python
    /// script (from the IronPython template tal_python.txt, so it runs in the script view), a Matlab
    /// script or a C file: each recorded client call in order, under its section headers.
    /// </summary>
    public class SaveScript
    {
        /// <summary>
        /// Each three-way ternary below tests Python, then Matlab, and leaves C to the last branch.
        /// </summary>
        private enum Language { Python, Matlab, C }

        private static SaveScript instance;

        /// <summary>
        /// Maps integer types to Matlab conversion functions; C appends _t for the stdint.h name,
        /// so ushort gives uint16 and uint16_t. The Matlab and C array branches index this table
        /// directly, so those arrays need one of these element types.
        /// </summary>
        private static readonly Dictionary<Type, string> integerTypes = new Dictionary<Type, string>
        {
            { typeof(byte), "uint8" }, { typeof(sbyte), "int8" }, { typeof(ushort), "uint16" }, { typeof(short), "int16" },
            { typeof(uint), "uint32" }, { typeof(int), "int32" }, { typeof(ulong), "uint64" }, { typeof(long), "int64" }
        };

        public static SaveScript Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SaveScript();
                }
                return instance;
            }
        }

        /// <summary>Asks for a file and writes the sequence there as a Python script (true) or a Matlab script (false).</summary>
        public void GenerateGenericScriptFile(bool python)
        {
            // AskFile returns null when the dialog is cancelled, and then no file is touched.
            string fileName = AskFile(python ? "Python Script (*.py)|*.py" : "Matlab Script (*.m)|*.m");
            if (fileName != null)
            {
                WriteGenericScriptFile(fileName, python);
            }
        }

        /// <summary>Asks for a file and writes the sequence there as C.</summary>
        public void GenerateInitCFile()
        {
            string fileName = AskFile("C File (*.c)|*.c");
            if (fileName != null)
            {
                WriteInitCFile(fileName);
            }
        }

        public void WriteGenericScriptFile(string fileName, bool python)
        {
            File.WriteAllText(fileName, python ? PythonScript() : MatlabScript());
        }

        public void WriteInitCFile(string fileName)
        {
            Api api = Api.Instance;
            List<string> lines = new List<string>
            {
                "/* " + AutoUpdate.Instance.VersionStmt + " */",
                "/* Programming sequence recorded for the board at " + api.ScriptAddress + ":" + api.ScriptPort + ": the client's calls in order. */",
                "#include <stdint.h>",
                "#include \"AdiCmdServerClient.h\"",
                string.Empty,
                "int TaliseInit(AdiCmdServerClient *link)",
                "{"
            };
            // Every body line, header comments included, is indented four spaces inside
            // TaliseInit.
            lines.AddRange(Body(Language.C).Select(line => "    " + line));
            lines.Add("    return 0;");
            lines.Add("}");
            File.WriteAllLines(fileName, lines);
        }

        private static string AskFile(string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = filter, Title = "Save Script" })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private static string DllPath
        {
            // This is the client assembly next to the running program; the Python and Matlab
            // scripts embed this absolute path, so they load the same file as the GUI.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AdiCmdServerClient.dll"); }
        }

        private string PythonScript()
        {
            Api api = Api.Instance;
            TemplateScripting template = new TemplateScripting(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tal_python.txt"));
            template.SubstituteSymbol("$VERSION$", AutoUpdate.Instance.VersionStmt);
            // Each backslash is doubled before insertion, so C:\App\AdiCmdServerClient.dll goes in
            // as C:\\App\\AdiCmdServerClient.dll.
            template.SubstituteSymbol("$ADICMDSERVERPATH$", DllPath.Replace("\\", "\\\\"));
            template.SubstituteSymbol("$IP_ADDRESS$", api.ScriptAddress);
            template.SubstituteSymbol("$PORT_NUM$", api.ScriptPort.ToString(CultureInfo.InvariantCulture));
            List<string> body = Body(Language.Python);
            // With no call steps, the body holds only comments, which Python does not accept as a
            // block on their own, so pass keeps the try block valid.
            if (!api.ScriptSteps.Any(step => step.Method != null))
            {
                body.Add("pass");
            }
            // $MAIN$ sits in the template's try block, indented by four spaces.
            return template.SubstituteSymbol("$MAIN$", string.Join("\n    ", body));
        }

        private string MatlabScript()
        {
            Api api = Api.Instance;
            List<string> lines = new List<string>
            {
                "% " + AutoUpdate.Instance.VersionStmt,
                "% Programming sequence recorded by the GUI: connects to the board and makes the client's calls in order.",
                "NET.addAssembly(" + Value(DllPath, Language.Matlab) + ");",
                "Link = AdiCmdServerClient.AdiCommandServerClient();",
                "Link.Connect(" + Value(api.ScriptAddress, Language.Matlab) + ", " + Value(api.ScriptPort, Language.Matlab) + ");"
            };
            lines.AddRange(Body(Language.Matlab));
            lines.Add("Link.Disconnect();");
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        private static List<string> Body(Language language)
        {
            List<string> lines = new List<string>();
            foreach (ScriptStep step in Api.Instance.ScriptSteps)
            {
                if (step.Method == null)
                {
                    string header = "---- " + step.Header + " ----";
                    lines.Add(language == Language.Python ? "# " + header : language == Language.Matlab ? "% " + header : "/* " + header + " */");
                }
                else
                {
                    lines.AddRange(CallLines(step, language));
                }
            }
            return lines;
        }

        /// <summary>
        /// One call. In Python and Matlab a structure argument is built in a variable first; C passes
        /// it as a compound literal.
        /// </summary>
        private static List<string> CallLines(ScriptStep step, Language language)
        {
            List<string> lines = new List<string>();
            List<string> args = new List<string>();
            string end = language == Language.Matlab ? ";" : string.Empty;
            for (int i = 0; i < step.Args.Length; i++)
            {
                object arg = step.Args[i];
                // In Python and Matlab a structure is built in a variable named by its 1-based
                // position, so a structure in second place becomes arg2. C takes the other branch,
                // where Value renders it inline.
                if (IsStructure(arg) && language != Language.C)
                {
                    string name = "arg" + (i + 1);
                    // Python uses the short type name, and Matlab the namespace-qualified name by
                    // which it addresses .NET types.
                    lines.Add(name + " = " + (language == Language.Python ? arg.GetType().Name : arg.GetType().FullName) + "()" + end);
                    // Only non-null members get an assignment, so a null member keeps whatever the
                    // new object's constructor gave it.
                    lines.AddRange(Members(arg).Select(member => name + "." + member.Key + " = " + Value(member.Value, language) + end));
                    args.Add(name);
                }
                else
                {
                    args.Add(Value(arg, language));
                }
            }
            // For Method Foo with arguments 1 and 2, C gets AdiCmd_Foo(link, 1, 2); while Python
            // gets Link.Foo(1, 2) and Matlab adds a trailing semicolon.
            lines.Add(language == Language.C
                ? "AdiCmd_" + step.Method + "(link" + string.Concat(args.Select(arg => ", " + arg)) + ");"
                : "Link." + step.Method + "(" + string.Join(", ", args) + ")" + end);
            return lines;
        }

        private static bool IsStructure(object value)
        {
            // Any reference type except string and array counts as a structure; null, enums and
            // other value types are rendered by Value as plain literals.
            return value != null && !(value is string) && !(value is Array) && !value.GetType().IsValueType;
        }

        /// <summary>The public fields and properties of a structure that hold a value.</summary>
        private static IEnumerable<KeyValuePair<string, object>> Members(object value)
        {
            Type type = value.GetType();
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => new KeyValuePair<string, object>(f.Name, f.GetValue(value)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Select(p => new KeyValuePair<string, object>(p.Name, p.GetValue(value, null))))
                .Where(member => member.Value != null);
        }

        private static string Value(object value, Language language)
        {
            if (value == null)
            {
                return language == Language.Python ? "None" : language == Language.Matlab ? "[]" : "NULL";
            }
            if (value is string)
            {
                string text = (string)value;
                // Matlab doubles a single quote. Python and C escape backslashes before double
                // quotes, so a"b becomes "a\"b" and the backslash added for the quote is not
                // itself doubled.
                return language == Language.Matlab ? "'" + text.Replace("'", "''") + "'" : "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            }
            if (value is bool)
            {
                bool flag = (bool)value;
                return language == Language.Python ? (flag ? "True" : "False") : language == Language.Matlab ? (flag ? "true" : "false") : (flag ? "1" : "0");
            }
            Type type = value.GetType();
            if (type.IsEnum)
            {
                // Of the spellings that share a value, the first declared one.
                string member = type.GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => f.Name).FirstOrDefault(n => Enum.Parse(type, n).Equals(value)) ?? value.ToString();
                // An enum E nested in class T, with member X, is written T.E.X in Python.
                string name = (type.DeclaringType != null ? type.DeclaringType.Name + "." : string.Empty) + type.Name + "." + member;
                return language == Language.Python ? name : language == Language.Matlab ? type.FullName + "." + member
                    : Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture) + " /* " + name + " */";
            }
            if (value is Array)
            {
                Type element = type.GetElementType();
                // For byte array {1, 2}, Python gets System.Array[System.Byte]([1, 2]), Matlab
                // gets uint8([1 2]), and C gets (const uint8_t[]){1, 2}, 2, where the trailing 2
                // is the element count passed as the next argument.
                string[] items = ((Array)value).Cast<object>().Select(item => Convert.ToString(item, CultureInfo.InvariantCulture)).ToArray();
                return language == Language.Python ? "System.Array[System." + element.Name + "]([" + string.Join(", ", items) + "])"
                    : language == Language.Matlab ? integerTypes[element] + "([" + string.Join(" ", items) + "])"
                    : "(const " + integerTypes[element] + "_t[]){" + string.Join(", ", items) + "}, " + items.Length;
            }
            if (IsStructure(value))
            {
                // Type Foo with members A=1 and B=2 becomes &(Foo_t){ .A = 1, .B = 2 }, and each
                // non-null member goes through Value again.
                return "&(" + type.Name + "_t){ " + string.Join(", ", Members(value).Select(member => "." + member.Key + " = " + Value(member.Value, language))) + " }";
            }
            // Doubles use the round-trip format so that they parse back to the same value;
            // everything is written in invariant culture, so the decimal point stays a dot in any
            // locale.
            string number = value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (language == Language.Matlab && integerTypes.ContainsKey(type))
            {
                // Matlab reads a bare number as double, so an integer keeps its type through a
                // cast: a byte 5 becomes uint8(5).
                return integerTypes[type] + "(" + number + ")";
            }
            // C marks unsigned 32- and 64-bit values with a suffix, 5u or 5ULL; all other numbers
            // go out bare.
            return language == Language.C && (value is uint || value is ulong) ? number + (value is ulong ? "ULL" : "u") : number;
        }
    }
}
