// Stand-in for the host program's marker contract Elvetia.PDS.Contract.iPdsQC, which the plug-in's Utility
// class carries. Utility's members are all static, so the contract has none.
namespace Elvetia.PDS.Contract
{
  public interface iPdsQC
  {
  }
}
