public partial class WeaponRepairWindow
{

}
