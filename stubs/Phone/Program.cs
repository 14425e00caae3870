// The phone stand-in as a program: the data folder comes from --data DIR, else from
// MINOVO_PHONE_DATA, else ~/.minovo-phone. Commands are read from standard input, one a line.
var dataFolder = args.Length > 1 && args[0] == "--data" ? args[1]
    : Environment.GetEnvironmentVariable("MINOVO_PHONE_DATA")
      ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".minovo-phone");
var phone = new Phone.Phone(dataFolder);
Console.WriteLine(phone.Screen());
for (var line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
    Console.WriteLine(phone.Run(line));
