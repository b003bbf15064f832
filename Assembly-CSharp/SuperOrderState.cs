/// <summary>
/// Same three states as OrderState, in the same order, used for super orders.
/// </summary>
public enum SuperOrderState { Done, Inactive, Active }
