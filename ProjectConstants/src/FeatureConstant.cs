namespace ProjectConstants
{
    public class FeatureConstant
    {
        public string Name = "";
        public string Id = "";
        public string Description = "";
    }
}
