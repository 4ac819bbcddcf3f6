namespace ZendaRa {
	/// <summary>
	/// Values are explicit, so reordering members keeps their numbers; a zero-initialized status
	/// reads as IN_INVENTORY.
	/// </summary>
	public enum InventoryItemStatus {
        /// <summary>
        /// 该道具在仓库中
        /// </summary>
        IN_INVENTORY=0,
        /// <summary>
        /// 该道具不在仓库中
        /// </summary>
        OUT_INVENTORY = 1,
        /// <summary>
        /// 该种道具在目标类型的道具容器中
        /// </summary>
        IN_TARGET_GROUP=2,
        /// <summary>
        /// 该种道具不在目标类型的道具容器中
        /// </summary>
        OUT_TARGET_GROUP=3,
        /// <summary>
        /// 无限使用
        /// </summary>
        DISABLE=4,
	}
}
