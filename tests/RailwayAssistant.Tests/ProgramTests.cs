/*
 * Runs the built console program end to end and checks what it prints. Each test hands Run one
 * string of answers, one per line. Run starts the program with dotnet from the test output folder,
 * with HOME pointed at a temporary folder, and returns everything it printed. It also fails the
 * test if any leftover template token shows up in that output. One test passes the same home to
 * two runs, so the shortcut check sees the Desktop folder it set up between them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace RailwayAssistant_v2_3.Tests
{
    /// <summary>
    /// Each test starts the built program as users do, answers its questions on standard input
    /// and reads what it prints.
    /// </summary>
    public class ProgramTests
    {
        static string Run(string home, string input)
        {
            var start = new ProcessStartInfo("dotnet", "RailwayAssistant_v2.3.dll")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardInputEncoding = new UTF8Encoding(false),
                StandardOutputEncoding = Encoding.UTF8
            };
            start.Environment["HOME"] = home;

            using var process = Process.Start(start);
            // Output is read asynchronously before any input is written, so the child cannot stall
            // on a full output pipe while the test is still writing to it.
            var output = process.StandardOutput.ReadToEndAsync();
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            // The menus ask again for ever once the input has ended.
            if (!process.WaitForExit(10000))
            {
                // Killing the whole process tree closes the output pipe, so output.Result below
                // still completes with what was printed so far.
                process.Kill(true);
            }

            string text = output.Result;
            // These names and the empty brackets must never reach the screen; the check applies to
            // every run of every test.
            foreach (string placeholder in new[] { "trainPoz", "cruiseNumber", "trainName", "nameTrain", "time", "helperName", "patroltrainpoz", "[]" })
            {
                Assert.DoesNotContain(placeholder, text);
            }
            return text;
        }

        static string Run(string input)
        {
            // Each call gets a fresh empty home, so no shortcut or Desktop folder carries over
            // between tests.
            return Run(Directory.CreateTempSubdirectory().FullName, input);
        }

        [Fact]
        public void ShortcutIsMadeOnlyWhenTheExeIsOnTheDesktop()
        {
            string home = Directory.CreateTempSubdirectory().FullName;
            string desktop = Path.Combine(home, "Desktop");
            string shortcut = Path.Combine(desktop, "Railway Assistant.lnk");

            // The first run has no EXE under Desktop: it must print the error and still go on to
            // the route menu without making a shortcut.
            string output = Run(home, "3\nР-1\n1\n\n");
            Assert.Contains("Ошибка: EXE-файл не найден.", output);
            Assert.Contains("Выберите маршрут:", output);
            Assert.False(File.Exists(shortcut));

            string folder = Path.Combine(desktop, "Railway Assistant v2.3");
            string exe = Path.Combine(folder, "RailwayAssistant_v2.3.exe");
            Directory.CreateDirectory(folder);
            // An empty file at the expected path is enough for the second run to print no error.
            File.WriteAllText(exe, "");

            output = Run(home, "3\nР-1\n1\n\n");
            Assert.DoesNotContain("Ошибка", output);
            // The expected lines follow the order Save writes them in: target, its folder, then
            // the icon from the data folder next to the program.
            Assert.Equal(new[]
            {
                "TargetPath=" + exe,
                "WorkingDirectory=" + folder,
                "IconLocation=" + Path.Combine(AppContext.BaseDirectory, "data", "ico.ico")
            }, File.ReadAllLines(shortcut));
        }

        [Fact]
        public void Route1AsksAgainAndFillsTheInstruction()
        {
            // Traced: 5 is out of range and is asked again, 1 picks the route, П-12-34 fails the
            // format, and П-1-234 is accepted, giving cruiser number 234.
            string output = Run("5\n1\nП-12-34\nП-1-234\nИван Петров\n2\n\n");

            Assert.Contains("Введите значение от 1 до 4", output);
            Assert.Contains("Введите позывной в формате X-0-000", output);
            Assert.Contains("Маршрут: Мирный — Приволжск", output);
            Assert.Contains("Поезд П-1-234, крейсер № 234, локомотив: тепловоз ТЭП70БС-158.", output);
            Assert.Contains("тормоза тепловоза ТЭП70БС-158", output);
            Assert.Contains("2 минуты", output);
            Assert.Contains("Помощник: Иван Петров.", output);
            Assert.Contains("Спасибо за поездку!", output);
        }

        [Fact]
        public void Route2TakesLatinCAndNoAssistant()
        {
            string output = Run("2\nC-2-777\n1\n4\n3\n\n");

            Assert.Contains("Маршрут: Приволжск — Мирный", output);
            Assert.Contains("крейсер № 777, локомотив: паровоз ЛВ-0182.", output);
            Assert.Contains("тормоза паровоза ЛВ-0182", output);
            Assert.Contains("1 минута", output);
            Assert.DoesNotContain("Помощник:", output);
            // The out-of-range choice shows the locomotive menu once more.
            Assert.Equal(2, output.Split("1 - электровоз ЭП1-181").Length - 1);
            Assert.Contains("Спасибо за поездку!", output);
        }

        [Theory]
        [InlineData("3\nР-2\nP-3\n", "Маршрут: Мирный — Приволжск. Патрулирование", "[P-3]", "Введите позывной Р-1 или Р-3")]
        [InlineData("4\nР-10\nР-1\nР-4\n", "Маршрут: Приволжск — Мирный. Патрулирование", "[Р-4]", "Введите позывной Р-2 или Р-4", "Введите позывной в формате P-0")]
        public void PatrolRoutesTakeOnlyTheirOwnCallSigns(string answers, params string[] expected)
        {
            // Both cases end with the same assistant name and a blank line; params lets each case
            // list a different number of expected texts.
            string output = Run(answers + "Анна Смирнова\n\n");

            foreach (string text in expected)
            {
                Assert.Contains(text, output);
            }
            Assert.Contains("Помощник: Анна Смирнова.", output);
            Assert.Contains("Спасибо за поездку!", output);
        }
    }
}
