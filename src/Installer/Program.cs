/*
 * Holds an empty entry point; running it does nothing and exits.
 */
namespace Installer
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
