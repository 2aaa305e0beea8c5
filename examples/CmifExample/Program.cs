/*
 * Prints the result of each iCMIF call in turn: a USB port, two network addresses, the first
 * address again, releasing ports 2 and 99, selecting language DE, and then the last error text.
 */
using System;
using ASM7CMIF;

// Uses iCMIF as a caller would: assigns ports, checks the duplicate address, releases one.
class Program
{
    static void Main()
    {
        using (iCMIF cmif = new iCMIF())
        {
            Console.WriteLine("USB port:           " + cmif.CMIF_AssignLogicalPort(""));
            Console.WriteLine("network 10.0.0.5:   " + cmif.CMIF_AssignLogicalPort("10.0.0.5"));
            Console.WriteLine("network 10.0.0.6:   " + cmif.CMIF_AssignLogicalPort("10.0.0.6"));
            // The repeated address is expected to be refused; the tests expect
            // CMIF_IP_ADDRESS_DOUBLE for it.
            Console.WriteLine("network 10.0.0.5:   " + cmif.CMIF_AssignLogicalPort("10.0.0.5"));
            Console.WriteLine("unassign port 2:    " + cmif.CMIF_UnassignLogicalPort(2));
            Console.WriteLine("unassign port 99:   " + cmif.CMIF_UnassignLogicalPort(99));
            Console.WriteLine("select language DE: " + cmif.CMIF_ActivateSelectedLanguage("DE"));
            string strError;
            cmif.CMIF_GetLastErrorMessage(out strError);
            Console.WriteLine("last error text:    \"" + strError + "\"");
        }
    }
}
