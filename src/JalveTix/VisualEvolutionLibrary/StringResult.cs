/*
 * Mutable holder for one string, which stays null until it is set.
 */
namespace JalveTix.VisualEvolutionLibrary
{
    public class StringResult
    {
        private string sValue;

        public string Value { get => sValue; set => sValue = value; }
    }
}
