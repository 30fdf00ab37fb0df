/*
 * Holds an Id and four icon images as raw byte arrays, matching the icon columns of Applications
 * by name.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using GameplayTimeTracker;

namespace EFModels
{
    public class DtoApplicationIcons
    {
        public long Id { get; set; }
        public byte[] Icon16x16 { get; set; }
        public byte[] Icon32x32 { get; set; }
        public byte[] Icon48x48 { get; set; }
        public byte[] Icon256x256 { get; set; }
    }
}
