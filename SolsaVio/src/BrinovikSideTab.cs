using System.Windows.Forms;

namespace SolsaVio
{
}
