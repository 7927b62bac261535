/*
 * Holds an address book record alongside a tree node list that starts empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using IXRIRIX.Common.CrmAddin;

namespace CrmAddins.Telleren
{
    class SearchResult
    {
        internal AddressBookRecord Abr {get; set; }
        internal List<TreeNode> Nodes { get; private set; } = new List<TreeNode>();
    }
}
