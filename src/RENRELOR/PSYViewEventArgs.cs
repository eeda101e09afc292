/*
 * Data passed with a view event: item, index, parameter and controller.
 */
namespace RENRELOR
{
    public class PSYViewEventArgs
    {
        public PSYItem item;
        public int index;
        public object param;
        public PSYController controller;
    }
}
