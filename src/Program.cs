/*
 * Sets up a console helper that first tries to place a desktop shortcut, then collects a route
 * choice, a callsign, an optional helper name and, for autonomous routes only, a locomotive, and
 * prints the route's text file with its placeholders filled in. Everything runs in order inside
 * Main. The route number in enterMission decides which callsign check and which prompts run, and
 * it is later overwritten by the locomotive choice. CreateShortcut is independent of the rest, and
 * its result does not change the flow.
 */
using System;
using System.IO;
using IWshRuntimeLibrary;


namespace RailwayAssistant_v2_3
{
    class Program
    {
        static void Main(string[] args)
        {
            //создание ярлыка программы
            string folderName = "Railway Assistant v2.3";
            string exeName = "RailwayAssistant_v2.3.exe";
            string shortcutName = "Railway Assistant.lnk";
            string iconFileName = "ico.ico";
            // Returns false when the target EXE is missing or shortcut creation throws, but the
            // route dialogue below runs either way.
            bool result = CreateShortcut(folderName, exeName, shortcutName, iconFileName);

            string routeMission;
            int enterMission;

            //выбор маршрута
            while (true)
            {
                Console.WriteLine("Выберите маршрут:");
                Console.WriteLine("1 - Мирный-Приволжск Автономное следование\n2 - Приволжск-Мирный Автономное следование\n3 - Мирный-Приволжск Патрулирование ЖД полотна\n4 - Приволжск-Мирный Патрулирование ЖД полотна");
                // A non-numeric entry makes TryParse set enterMission to 0, so it falls to the
                // else branch and the menu repeats until 1–4 is entered.
                int.TryParse(Console.ReadLine(), out enterMission);

                if (enterMission == 1)
                {
                    // The relative path is resolved against the current working directory, which
                    // is why the shortcut sets WorkingDirectory to the EXE's folder.
                    routeMission = "data/routes/MIRPRIV.txt";
                    break;
                }
                else if (enterMission == 2)
                {
                    routeMission = "data/routes/PRIVMIR.txt";
                    break;
                }
                else if (enterMission == 3)
                {
                    routeMission = "data/routes/MIRPRIVpatrick.txt";
                    break;
                }
                else if (enterMission == 4)
                {
                    routeMission = "data/routes/PRIVMIRpatrick.txt";
                    break;
                }
                else
                {
                    Console.WriteLine("Введите значение от 1 до 4");
                }
            }

            //переменные для ввода позывных, крейсера и помощника
            string trainPoz = null;
            // Only one branch below fills each of these, so the unused ones stay null.
            // String.Replace with a null replacement removes the placeholder entirely, so unused
            // placeholders vanish from the output. For example, "cruiseNumber" on a patrol route
            // becomes an empty gap.
            string patrolTrainPoz = null;
            string cruiseNum = null;
            string timeHint = null;

            //вывод введенного маршрута
            string routeInstruction = File.ReadAllText(routeMission);

            Console.Write("Введите позывной поезда: ");
            //проверка позывного для автономного похождения
            if (enterMission == 1 || enterMission == 2)
            {
                while (true)
                {
                    trainPoz = Console.ReadLine();
                    // Splitting on '-' turns an input like "П-1-123" into three parts of lengths
                    // 1, 1 and 3. Any other count or length fails the check and prompts again.
                    string[] trainPozArray = trainPoz.Split('-');

                    //проверка позывного по длине строки
                    if (trainPozArray.Length == 3 && trainPozArray[0].Length == 1 && trainPozArray[1].Length == 1 && trainPozArray[2].Length == 3)
                    {
                        //определение номера крейсера
                        cruiseNum = trainPozArray[2];

                        //определение времени
                        if (trainPozArray[0] == "П")
                        {
                            // A first part other than these letters passes the format check but
                            // leaves timeHint null, so the "time" placeholder is removed.
                            timeHint = "2 минуты";
                        }
                        // Both a Cyrillic and a Latin letter of the same shape are accepted,
                        // because they look identical when typed.
                        if (trainPozArray[0] == "С" || trainPozArray[0] == "C")
                        {
                            timeHint = "1 минута";
                        }

                        break;
                    }
                    else
                    {
                        Console.Write("Неверный формат. Введите позывной в формате X-0-000: ");
                    }
                }
            }
            //проверка позывного для часового патрулирования
            else
            {
                while (true)
                {
                    patrolTrainPoz = Console.ReadLine();
                    // Patrol callsigns have two parts. An input like "Р-1" splits into two
                    // one-character parts.
                    string[] patrolTrainPozArray = patrolTrainPoz.Split('-');

                    if (patrolTrainPozArray.Length == 2 && patrolTrainPozArray[0].Length == 1 && patrolTrainPozArray[1].Length == 1)
                    {
                        // Only one of these two blocks can run, because enterMission here still
                        // holds the route number 3 or 4. A correct format with a wrong code prints
                        // the message and reads again.
                        if (enterMission == 3)
                        {
                            // Route 3 accepts only numbers 1 or 3, and route 4 below accepts only
                            // 2 or 4. The letter may be Cyrillic or Latin.
                            if ((patrolTrainPozArray[0] == "Р" || patrolTrainPozArray[0] == "P") && (patrolTrainPozArray[1] == "1" || patrolTrainPozArray[1] == "3"))
                            {
                                break;
                            }
                            else
                            {
                                Console.WriteLine("Неверный формат. Введите позывной Р-1 или Р-3: ");
                            }
                        }
                        if (enterMission == 4)
                        {
                            if ((patrolTrainPozArray[0] == "Р" || patrolTrainPozArray[0] == "P") && (patrolTrainPozArray[1] == "2" || patrolTrainPozArray[1] == "4"))
                            {
                                break;
                            }
                            else
                            {
                                Console.WriteLine("Неверный формат. Введите позывной Р-2 или Р-4: ");
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine("Неверный формат. Введите позывной в формате P-0: ");
                    }
                }
            }

            //наличие помощника
            Console.Write("Введите имя и фамилию помощника (если он отсуствует введите 1): ");
            string helper = Console.ReadLine();
            // Typing "1" removes the helperName placeholder. Any other text, including an empty
            // line, is inserted after a fixed label.
            if(helper == "1")
            {
                routeInstruction = routeInstruction.Replace("helperName", "");
            }
            else
            {
                routeInstruction = routeInstruction.Replace("helperName", "Помощник: " + helper + ".");
            }

            string locomotive = null;
            // The two strings differ only in grammatical case: one is the nominative form for
            // "trainName", and the other is the genitive form for "nameTrain".
            string nameLocomotive = null;
            //выбор локомотива для автономного похождения
            if (enterMission == 1 || enterMission == 2)
            {
                Console.WriteLine("Выберите локомотив:");
                while (true)
                {
                    Console.WriteLine("1 - электровоз ЭП1-181\n2 - тепловоз ТЭП70БС-158\n3 - паровоз ЛВ-0182 (с разрешения!!!)");
                    // This reuses enterMission, so after this loop it no longer holds the route
                    // number. Invalid input prints no error and simply repeats the menu.
                    int.TryParse(Console.ReadLine(), out enterMission);

                    if (enterMission == 1)
                    {
                        locomotive = "электровоз ЭП1-181";
                        nameLocomotive = "электровоза ЭП1-181";
                        break;
                    }
                    if (enterMission == 2)
                    {
                        locomotive = "тепловоз ТЭП70БС-158";
                        nameLocomotive = "тепловоза ТЭП70БС-158";
                        break;
                    }
                    if (enterMission == 3)
                    {
                        locomotive = "паровоз ЛВ-0182";
                        nameLocomotive = "паровоза ЛВ-0182";
                        break;
                    }
                }  
            }

            //данные, которые передаются в файл
            routeInstruction = routeInstruction.Replace("trainPoz", trainPoz).Replace("cruiseNumber", cruiseNum)
                                               .Replace("trainName", locomotive).Replace("nameTrain", nameLocomotive)
                                               .Replace("patroltrainpoz", "[" + patrolTrainPoz + "]").Replace("time", timeHint);

            // The screen is cleared so that only the filled-in route text and the closing lines
            // remain. The earlier Replace chain matches case-sensitively and runs in order, so
            // each later placeholder is also searched for in the text already substituted.
            Console.Clear();
            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine(routeInstruction);
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.WriteLine("\nСпасибо за поездку!");
            Console.ForegroundColor = ConsoleColor.DarkRed;
            Console.WriteLine("\n                Railway Assistant v2.3                    ");
            Console.ForegroundColor = ConsoleColor.DarkCyan;
            Console.WriteLine("By John Sample & Jane Sample for Sample Railway #6");
            Console.WriteLine("                    Sample Studio Corp.                          ");
            Console.WriteLine("Обратная связь и предложения: feedback@mail.example.");



            //ждет нажатия кнопки
            Console.ReadLine();
        }
        
        //процедура создания ярлыка
        static bool CreateShortcut(string folderName, string exeName, string shortcutName, string iconFileName)
        {
            // Any exception from the COM shell or file APIs is caught below and reported as a
            // false result, so shortcut failure never stops the program.
            try
            {
                // Определим путь к рабочему столу и папке приложения
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The EXE is expected in a folder on the desktop named folderName, not next to the
                // running process. The icon, by contrast, is taken from the running process's base
                // directory.
                string exeFullPath = Path.Combine(desktopPath, folderName, exeName);

                // Проверим, существует ли EXE-файл
                if (!File.Exists(exeFullPath))
                {
                    Console.WriteLine("Ошибка: EXE-файл не найден.");
                    return false;
                }

                // Путь к создаваемому ярлыку
                string shortcutPath = Path.Combine(desktopPath, shortcutName);

                // Путь к иконке из папки 'data'
                string iconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", iconFileName);

                // Создадим COM-объект Shell (работает только в Windows)
                WshShell shell = new WshShell();
                // CreateShortcut on the shell only builds the object in memory. Nothing is written
                // until Save is called, and an existing .lnk at that path is overwritten when
                // saved.
                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);

                // Настройка ярлыка
                shortcut.TargetPath = exeFullPath;
                
                // Setting the working directory to the EXE's folder lets relative data paths
                // resolve when the program is launched from the shortcut.
                shortcut.WorkingDirectory = Path.GetDirectoryName(exeFullPath);
                //ошибка иконки
                if (File.Exists(iconPath))
                {
                    // A missing icon only prints a warning, and the shortcut is still saved with
                    // its default icon.
                    shortcut.IconLocation = iconPath;
                }
                else
                {
                    Console.WriteLine("Файл иконки не найден: " + iconPath);
                }

                shortcut.Save();

                return true;
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and false is returned to the caller.
                Console.WriteLine("Ошибка при создании ярлыка: " + ex.Message);
                return false;
            }
        }
    }
}
