using System;
using SCTL;

// Generates dictionary passwords for two names, shows the answer for a name that is too short,
// and creates and disposes a PasswordSctl. Argument: a dictionary file of at least 1000 words.
class Program
{
    static void Main(string[] args)
    {
        PasswordGenerator tGenerator = new PasswordGenerator(args[0], 6, 13, true);
        foreach (string strName in new[] { "Administrator", "Maintenance" })
            Console.WriteLine(strName + ": " + tGenerator.GenerateDictionaryPassword(strName));
        Console.WriteLine("Bob: " + tGenerator.GenerateDictionaryPassword("Bob"));
        using (PasswordSctl tSctl = new PasswordSctl(args[0]))
        {
            string strVersion = null;
            tSctl.SCTL_GetVersionInfo(ref strVersion);
            Console.WriteLine("PasswordSctl created, SCTL version " + strVersion);
        }
    }
}
