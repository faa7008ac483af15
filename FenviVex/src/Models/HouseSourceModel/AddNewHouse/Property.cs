/*
 * Selectable property entry with an ID, a type label, an optional use type and a Xamarin.Forms
 * command for the next step.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class Property
    {
        public int Id { get; set; }

        public string Type { get; set; }

        public int? UseType { get; set; }

        public Command NextCommand { get; set; }
    }
}
