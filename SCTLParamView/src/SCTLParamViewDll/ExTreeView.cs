using System.Windows.Forms;

namespace SCTLParamViewDll
{
    /// <summary>
    /// The device tree: manufacturer, device and module nodes with check boxes.
    /// </summary>
    public class ExTreeView : TreeView
    {
    }
}
