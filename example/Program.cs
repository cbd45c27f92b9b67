using System;
using System.IO;
using TelleZa.QUAVETIA.MMG;

// Does the clinical program's part: start the library, send one message, stop it.
// Usage: Example.exe S|A <servizio> <mittente> <file.xml>
class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 4 || (args[0] != "S" && args[0] != "A"))
        {
            Console.WriteLine("Usage: Example.exe S|A <servizio> <mittente> <file.xml>");
            return 2;
        }

        int isStatusOK = 0;
        int status = 0;
        string buf = File.ReadAllText(args[3]);

        MMGService.StartSole();
        string reply = args[0] == "S"
            ? MMGService.SendMessageS(ref isStatusOK, ref status, args[1], args[2], buf)
            : MMGService.SendMessageA(ref isStatusOK, ref status, args[1], args[2], buf);
        MMGService.StopSole();

        Console.WriteLine("isStatusOK = " + isStatusOK);
        Console.WriteLine("status = " + status);
        Console.WriteLine("reply = " + reply);
        return 0;
    }
}
