namespace ProjectConstants
{
    public static class FeatureAttributes
    {
        public static readonly FeatureAttribute DisplayExpand = new FeatureAttribute("Display=expand");
        public static readonly FeatureAttribute DisplayHidden = new FeatureAttribute("Display=hidden");
    }
}
