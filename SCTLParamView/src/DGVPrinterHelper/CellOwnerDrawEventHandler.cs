/*
 * Declares the delegate signature for owner-drawn cell handlers that receive
 * DGVCellDrawingEventArgs.
 */
using System;

namespace DGVPrinterHelper
{
    public delegate void CellOwnerDrawEventHandler(Object sender, DGVCellDrawingEventArgs e);
}
