/*
 * Declares the callback signature that hands the raising XTrigger to handlers.
 */
namespace XnaCanvas
{
    public delegate void TriggerEventHandler(XTrigger sender);
}
