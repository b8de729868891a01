/*
 * Callback that receives the file paths of a drag-and-drop as strings.
 */
using System.Collections.Generic;

namespace DevUI.UserControls;

public delegate void DragAndDropDelegate(IEnumerable<string> filePaths);
