/*
 * Named layout kinds, backed by integers 0 to 6 in declaration order.
 */
namespace CaseMap{
    public enum LayoutType{
        BaseLayout,
        TabUnderLayout,
        BinaryUnderLayout,
        SimpleNavigateLayout,
        DetailNavigateLayout,
        TabContentLayout,
        LayoutRoot,
    }
}
