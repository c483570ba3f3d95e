// Stand-in for ComponentOne C1Preview (C1.C1Preview): own code. The graphic report designer only creates a
// C1PrintDocument and sets the creator in its document information; that is what it keeps.
using System.ComponentModel;

namespace C1.C1Preview
{
    public class C1PrintDocument : Component
    {
        public DocumentInfo DocumentInfo { get; } = new DocumentInfo();
    }

    public class DocumentInfo
    {
        // The program that made the document, as written into its properties.
        public string Creator { get; set; } = "";
    }
}
