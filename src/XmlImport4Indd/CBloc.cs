/*
 * Holds one identified rectangle: an Id, a position (X, Y) and a size.
 */
namespace XmlImport4Indd
{
    class CBloc
    {
        public int Id { get; set; }

        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
