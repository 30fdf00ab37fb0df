/*
 * A named group with an optional icon image, holding the applications whose GroupId points to it;
 * the constructor makes that collection empty, never null.
 */
namespace EFModels.Models
{
    using System.Collections.Generic;
    
    public partial class Groups
    {
        public Groups()
        {
            this.Applications = new HashSet<Applications>();
        }
    
        public long Id { get; set; }
        public string Name { get; set; }
        public byte[] Icon { get; set; }
    
        public virtual ICollection<Applications> Applications { get; set; }
    }
}
