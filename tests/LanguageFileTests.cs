/*
 * Tests for LanguageFile, which loads texts either from one file or from every .txt file in a
 * folder and looks them up by group and item name. Each test writes its own input into a fresh
 * temporary folder, builds a LanguageFile, then checks GetItem results, thrown exceptions or
 * warnings captured from standard error.
 */
using System;
using System.IO;
using Common.Language;
using Xunit;

namespace Common.Tests
{
    // One class, so the tests that swap standard error never run side by side.
    public class LanguageFileTests
    {
        /// <summary>
        /// Every call makes a uniquely named folder, so no test sees another test's files; the
        /// folders are left on disk afterwards.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void SingleFileGivesItsTexts()
        {
            string file = Path.Combine(NewFolder(), "en.txt");
            // The single input covers an item before any group, a padded value, a semicolon line,
            // a blank key, an escaped \n and a key that itself contains '='.
            File.WriteAllText(file, "[Lost]=Before any group\n[Menu]\n[Title]= Main \n; note\n[ ]=Blank\n[Tip]=Line1\\nLine2\n[Dialog]\n[a=b]=Eq\n");

            LanguageFile language = new LanguageFile("en", file, false);

            // Values are trimmed, "\n" becomes Environment.NewLine, "a=b" stays one key, an item
            // placed before any group is not found, and group lookup is case-sensitive; each miss
            // returns "".
            Assert.Equal("Main", language.GetItem("Menu", "Title"));
            Assert.Equal("Line1" + Environment.NewLine + "Line2", language.GetItem("Menu", "Tip"));
            Assert.Equal("Eq", language.GetItem("Dialog", "a=b"));
            Assert.Equal("", language.GetItem("Menu", "Lost"));
            Assert.Equal("", language.GetItem("Menu", "Missing"));
            Assert.Equal("", language.GetItem("menu", "Title"));
        }

        [Fact]
        public void FolderGivesTextsOfEveryTxtFile()
        {
            string folder = NewFolder();
            File.WriteAllText(Path.Combine(folder, "a.txt"), "[Menu]\n[Open]=Open\n");
            // The leading BOM must not become part of the group name.
            File.WriteAllText(Path.Combine(folder, "b.txt"), "\uFEFF[Dialog]\n[Ok]=OK\n");
            File.WriteAllText(Path.Combine(folder, "c.ini"), "[Other]\n[Skip]=Skip\n");

            LanguageFile language = new LanguageFile("en", folder, true);

            Assert.Equal("Open", language.GetItem("Menu", "Open"));
            Assert.Equal("OK", language.GetItem("Dialog", "Ok"));
            // In folder mode only .txt files are read, so the .ini entry is absent.
            Assert.Equal("", language.GetItem("Other", "Skip"));
        }

        [Fact]
        public void UnreadableFileAndMissingFolderThrow()
        {
            string missing = Path.Combine(NewFolder(), "none");

            Exception e = Assert.ThrowsAny<Exception>(() => new LanguageFile("en", missing + ".txt", false));
            // The exception message has to name the unreadable path.
            Assert.Contains(missing + ".txt", e.Message);

            Assert.ThrowsAny<Exception>(() => new LanguageFile("en", missing, true));
        }

        [Fact]
        public void FirstGroupAndItemWinWithWarnings()
        {
            string file = Path.Combine(NewFolder(), "en.txt");
            File.WriteAllText(file, "[Menu]\n[Open]=First\n[Open]=Second\n[Menu]\n[Close]=Lost\n");
            TextWriter error = Console.Error;
            StringWriter captured = new StringWriter();
            Console.SetError(captured);
            LanguageFile language;
            try
            {
                language = new LanguageFile("en", file, false);
            }
            finally
            {
                // Standard error is restored in finally, so a throwing constructor cannot leave
                // later output going into the StringWriter.
                Console.SetError(error);
            }

            // The first [Open] wins, and items under the repeated [Menu] header are dropped.
            Assert.Equal("First", language.GetItem("Menu", "Open"));
            Assert.Equal("", language.GetItem("Menu", "Close"));
            Assert.Contains("WARNING", captured.ToString());
            Assert.Contains("Group [MENU] existed.", captured.ToString());
            Assert.Contains("Item [Open] existed in group[Menu].", captured.ToString());
        }
    }
}
