/*
 * Plain data holder for a product's name, price and description, each stored as a string with no
 * validation.
 */
namespace SyneVex
{
    public class PayProductInfo
    {
        private string _name;
        private string _price;
        private string _description;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// The price is kept as text and is never parsed here, so any format set by the caller is
        /// stored as is.
        /// </summary>
        public string Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
    }
}
