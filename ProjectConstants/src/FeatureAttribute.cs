namespace ProjectConstants
{
    /// <summary>
    /// Wraps one feature display setting in "key=value" form, such as "Display=hidden".
    /// </summary>
    public class FeatureAttribute
    {
        public FeatureAttribute(string attributeString )
        {
            AttributeString = attributeString;
        }

        public string AttributeString { get; }
    }
}
