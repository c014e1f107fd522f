/*
 * Turns TMQL conditions and expressions into C# code, compiles each one into its own DLL in
 * DLLFolderPath and calls it through a delegate that takes the line's field values.
 * TranslateExpression rewrites TMQL syntax into C#. CompileMethod wraps that code in a static
 * Evaluate method, together with batch variable definitions and string locals for the fields it
 * names, then compiles and loads the result. NextDLLName picks a file name not yet on disk, using
 * the WhereIndex and FunctionIndex counters. Every compiled condition or expression therefore
 * leaves one DLL file behind and one loaded assembly.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace NorreLix
{
    /// <summary>
    /// Run-time code of TMQL: conditions and expressions are turned into C#, compiled into a DLL
    /// in DLLFolderPath and called once per line with the line's field values.
    /// </summary>
    public partial class TMQLExecute
    {
        /// <summary>
        /// This is the parameter name of the generated Evaluate method. TranslateExpression's field
        /// references and CompileMethod's field locals both index into it, so the two must use this
        /// same name.
        /// </summary>
        private const string FieldsParameter = "tmqlFields";

        /// <summary>
        /// Compiles a condition into a class with a static bool method; Conn gives the field names
        /// (null when the condition uses no field).
        /// </summary>
        private Func<string[], bool> CompileCondition(string Condition, TMConnection Conn)
        {
            // Conditions and expressions use separate prefixes and counters, so their file and
            // class names never collide.
            string strFile = NextDLLName("TMQLWhere", ref WhereIndex);
            // The class name is the DLL's file name without extension, for example TMQLWhere3,
            // which gives each assembly its own type name.
            MethodInfo mi = CompileMethod(Path.GetFileNameWithoutExtension(strFile), "bool", TranslateExpression(Condition, Conn), Conn, strFile, Condition);
            return (Func<string[], bool>)Delegate.CreateDelegate(typeof(Func<string[], bool>), mi);
        }

        /// <summary>Compiles an expression into a class with a static string method.</summary>
        private Func<string[], string> CompileExpression(string Expression, TMConnection Conn)
        {
            string strFile = NextDLLName("TMQLFunction", ref FunctionIndex);
            // Convert.ToString lets an expression of any type yield text; for example, 1 + 2
            // returns "3".
            MethodInfo mi = CompileMethod(Path.GetFileNameWithoutExtension(strFile), "string", "Convert.ToString(" + TranslateExpression(Expression, Conn) + ")", Conn, strFile, Expression);
            return (Func<string[], string>)Delegate.CreateDelegate(typeof(Func<string[], string>), mi);
        }

        // The next DLL name for this index that is not taken on disk; the index then advances.
        private string NextDLLName(string Prefix, ref int Index)
        {
            // Names already taken on disk are skipped. If TMQLWhere0.dll and TMQLWhere1.dll exist
            // and Index is 0, this returns TMQLWhere2.dll and leaves Index at 3.
            string strFile = Path.Combine(DLLFolderPath, Prefix + Index.ToString() + ".dll");
            while (File.Exists(strFile))
            {
                Index++;
                strFile = Path.Combine(DLLFolderPath, Prefix + Index.ToString() + ".dll");
            }
            Index++;
            return strFile;
        }

        private MethodInfo CompileMethod(string ClassName, string ReturnType, string Code, TMConnection Conn, string DLLFile, string Original)
        {
            StringBuilder sb = new StringBuilder();
            // The generated source is namespace TMQLCode, class ClassName, and a static
            // Evaluate(string[] tmqlFields) holding the locals and then a single return statement.
            sb.Append("using System;\r\nusing System.Globalization;\r\nnamespace TMQLCode\r\n{\r\npublic class " + ClassName + "\r\n{\r\n");
            sb.Append("public static " + ReturnType + " Evaluate(string[] " + FieldsParameter + ")\r\n{\r\n");
            if (BatchVariables != null)
            {
                // Batch variable definitions come first, so both field locals and the returned
                // code can use them.
                sb.Append(BatchVariables.VariableDefinitions());
            }

            // fields named in the code become string locals
            Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
            if (Conn != null && Conn.FieldArray != null)
            {
                List<string> words = new List<string>();
                // Quoted literals are blanked first so that words inside strings do not count. The
                // lookbehind skips words that follow a dot or a word character, so "x.Length"
                // collects x but not Length.
                foreach (Match m in Regex.Matches(Regex.Replace(Code, "\"(\\\\.|[^\"\\\\])*\"", "\"\""), "(?<![\\w.])[A-Za-z_]\\w*"))
                {
                    words.Add(m.Value);
                }
                for (int i = 0; i < Conn.FieldArray.Length; i++)
                {
                    string strName = Conn.FieldArray[i].Name;
                    // A field becomes a local only when the code names it, its name is a valid C#
                    // identifier, and no batch variable of that name is already declared. Fields
                    // with other names are reached only through their [Name] translation.
                    if (words.Contains(strName) && provider.IsValidIdentifier(strName) && (BatchVariables == null || !BatchVariables.Exists(strName)))
                    {
                        words.Remove(strName);
                        sb.Append("string " + strName + " = " + FieldsParameter + "[" + i.ToString() + "];\r\n");
                    }
                }
            }
            sb.Append("return " + Code + ";\r\n}\r\n}\r\n}\r\n");

            // An empty DLLFolderPath leaves bare file names, which resolve against the current
            // directory.
            if (DLLFolderPath != string.Empty && !Directory.Exists(DLLFolderPath))
            {
                Directory.CreateDirectory(DLLFolderPath);
            }

            CompilerParameters cp = new CompilerParameters();
            cp.GenerateExecutable = false;
            // The assembly is written to DLLFile rather than kept in memory; it is read back from
            // that file below.
            cp.GenerateInMemory = false;
            cp.OutputAssembly = DLLFile;
            // Besides the core library, only System.dll is referenced, so the generated code can
            // use only types from those two.
            cp.ReferencedAssemblies.Add("System.dll");

            CompilerResults cr = provider.CompileAssemblyFromSource(cp, sb.ToString());
            provider.Dispose();

            // Warnings are ignored; only errors are collected into the message, each with its
            // number and text.
            if (cr.Errors.HasErrors)
            {
                StringBuilder sbErrors = new StringBuilder();
                foreach (CompilerError ce in cr.Errors)
                {
                    if (!ce.IsWarning)
                    {
                        sbErrors.Append(" " + ce.ErrorNumber + ": " + ce.ErrorText);
                    }
                }
                ApplicationException ae = new ApplicationException("Compile error in \"" + Original + "\":" + sbErrors.ToString());
                ae.Source = "System";
                throw ae;
            }

            // loaded from its bytes: a DLL of the same name from another folder may be loaded already
            return Assembly.Load(File.ReadAllBytes(DLLFile)).GetType("TMQLCode." + ClassName).GetMethod("Evaluate");
        }

        /// <summary>
        /// TMQL to C#, outside literals: 'x' gives "x", a lone = gives ==, &lt;&gt; gives !=,
        /// AND/OR/NOT give &amp;&amp; || ! and [Field Name] the field's value.
        /// </summary>
        private static string TranslateExpression(string Text, TMConnection Conn)
        {
            // A single left-to-right pass: each branch consumes one token and advances i past it,
            // copying anything it does not recognise.
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < Text.Length)
            {
                char c = Text[i];
                if (c == '\'')
                {
                    // A single-quoted span becomes a C# string with its backslashes and double
                    // quotes escaped, so 'a"b' becomes "a\"b". An unclosed quote runs to the end
                    // of the text.
                    int j = Text.IndexOf('\'', i + 1);
                    if (j < 0)
                    {
                        j = Text.Length;
                    }
                    sb.Append("\"" + Text.Substring(i + 1, j - i - 1).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
                    i = j + 1;
                }
                else if (c == '"')
                {
                    int j = i + 1;
                    while (j < Text.Length && Text[j] != '"')
                    {
                        // A backslash skips the next character, so \" does not end the literal.
                        j += Text[j] == '\\' ? 2 : 1;
                    }
                    // Math.Min keeps an unterminated literal from reading past the end.
                    sb.Append(Text.Substring(i, Math.Min(j + 1, Text.Length) - i));
                    i = j + 1;
                }
                else if (c == '[' && Conn != null && Text.IndexOf(']', i) > 0 && Conn.FieldIndex(Text.Substring(i + 1, Text.IndexOf(']', i) - i - 1)) >= 0)
                {
                    int j = Text.IndexOf(']', i);
                    // For example, if Last Name is field 2, [Last Name] becomes tmqlFields[2].
                    sb.Append(FieldsParameter + "[" + Conn.FieldIndex(Text.Substring(i + 1, j - i - 1)).ToString() + "]");
                    i = j + 1;
                }
                else if (c == '<' && i + 1 < Text.Length && Text[i + 1] == '>')
                {
                    sb.Append("!=");
                    i += 2;
                }
                else if (c == '=')
                {
                    // An '=' is lone when it is not preceded by =, !, < or > and not followed by =
                    // or >. So "a = b" gives "a == b", while ==, !=, <=, >= and => stay unchanged.
                    bool boLone = (i == 0 || "=!<>".IndexOf(Text[i - 1]) < 0) && (i + 1 == Text.Length || "=>".IndexOf(Text[i + 1]) < 0);
                    sb.Append(boLone ? "==" : "=");
                    i++;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    int j = i;
                    while (j < Text.Length && (char.IsLetterOrDigit(Text[j]) || Text[j] == '_'))
                    {
                        j++;
                    }
                    string strWord = Text.Substring(i, j - i);
                    // A word right after a dot is a member name and is copied as is. Otherwise
                    // AND, OR and NOT are matched case-insensitively and as whole words, so
                    // ANDROID is left alone.
                    bool boMember = sb.ToString().TrimEnd().EndsWith(".");
                    switch (boMember ? "" : strWord.ToUpper())
                    {
                        case "AND": sb.Append("&&"); break;
                        case "OR": sb.Append("||"); break;
                        case "NOT": sb.Append("!"); break;
                        default: sb.Append(strWord); break;
                    }
                    i = j;
                }
                else
                {
                    // Digits, operators, parentheses and spaces pass through unchanged.
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }
    }
}
