using System.Security.Cryptography;
using System.Windows.Forms;
