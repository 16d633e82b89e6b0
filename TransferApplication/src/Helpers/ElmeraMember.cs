/*
 * Holds one site's contract and product data, and classifies the current site with static checks.
 * Each product check upper-cases ProductVersion and compares it with one fixed name. The
 * membership checks combine those results with Language and with the lengths of KKHID and LKKNBID.
 * getDemoString maps DemoVersion to DEMO, EXPIRED or CONTRACT, and isDemo builds on it. A check
 * throws NullReferenceException if Globals.ElmeraMemberInstance is not set, or if a field it reads
 * is null.
 */
using System;


namespace TransferApplication.Helpers
{
    /// <summary>
    /// Holds the site's contract data. The static checks all read Globals.ElmeraMemberInstance, not
    /// the instance they are called on.
    /// </summary>
    public class ELMERAMember
    {
        public string RemainingNo = "-1";


        /// <summary>
        /// These strings are static but not readonly, so assigning to them elsewhere would change
        /// what getDemoString compares and returns.
        /// </summary>
        public static string DEMO = "DEMO";
        public static string CONTRACT = "CONTRACT";
        public static string EXPIRED = "EXPIRED";


        public string SiteName { get; set; }

        public string SiteID { get; set; }

        public string Street { get; set; }

        public string Postal { get; set; }

        public string City { get; set; }

        public string InstituteName { get; set; }

        public string Department { get; set; }

        public string ProductVersion { get; set; }

        public string Language { get; set; }

        public string Country { get; set; }

        public string ApxID { get; set; }
        public string KKHID { get; set; }

        public string LKKNBID { get; set; }

        public string DemoVersion { get; set; }

        public string Expiration { get; set; }

        public string ExternalID { get; set; }

        public string DateFormat { get; set; }
        public string DisplayDateFormat { get; set; }
        public string MaskingDateFormat { get; set; }

        /// <summary>
        /// Phyiscian Version
        /// </summary>
        public static bool isPhysicianVersion()
        {
            // ToUpper makes the match ignore case, so "physician" and "Physician" both return
            // true.
            if (Globals.ElmeraMemberInstance.ProductVersion.ToUpper().Equals("PHYSICIAN")) return true;
            else return false;
        }

        /// <summary>
        /// Basic vrsion
        /// </summary>
        public static bool isBasicVersion()
        {
            if (Globals.ElmeraMemberInstance.ProductVersion.ToUpper().Equals("BASIC")) return true;
            else return false;
        }

        /// <summary>
        /// Clinic vrsion
        /// </summary>
        public static bool isClinicVersion()
        {
            if (Globals.ElmeraMemberInstance.ProductVersion.ToUpper().Equals("CLINIC")) return true;
            else return false;
        }


        /// <summary>
        /// Check if CLINIC_A member
        /// </summary>
        public static bool isGalrodorVersion()
        {
            // Returns true only for CLINIC_A. isClinicVersion matches only CLINIC, so a CLINIC_A
            // site is not a clinic version there.
            if (Globals.ElmeraMemberInstance.ProductVersion.ToUpper().Equals("CLINIC_A")) return true;
            else return false;
        }


        /// <summary>
        /// Check if Elmera24 vrsion
        /// </summary>
        public static bool isELMERA24Version()
        {
            if (Globals.ElmeraMemberInstance.ProductVersion.ToUpper().Equals("ELMERA24")) return true;
            else return false;
        }



        /// <summary>
        /// Check if Physican and  elmera24 versionis set
        /// </summary>
        public static bool isPhysAndELMERA24Version()
        {
            // PHYS_AND_24 is a value of its own: neither isPhysicianVersion nor isELMERA24Version
            // returns true for it.
            if (Globals.ElmeraMemberInstance.ProductVersion.ToUpper().Equals("PHYS_AND_24")) return true;
            else return false;
        }


        /// <summary>
        /// Check for IV member
        /// </summary>
        public static bool isIVMember()
        {
            // The checks run in order. BASIC, CLINIC_A or CLINIC rule the site out first, then
            // Language "2" does, and then either ID being longer than one character makes it a
            // member. Example: a PHYSICIAN site with Language "1", KKHID "" and LKKNBID "AB"
            // returns true; with LKKNBID "A" it returns false.
            if (isBasicVersion() || isGalrodorVersion() || isClinicVersion())
                return false;
            else if (Globals.ElmeraMemberInstance.Language.Equals("2"))
                return false;
            else if (Globals.ElmeraMemberInstance.KKHID.Length > 1 || Globals.ElmeraMemberInstance.LKKNBID.Length > 1)
                return true;
            else
                return false;
        }

        public static bool isGALDAROMember()
        {
            // Only BASIC is excluded here, so unlike isIVMember, a CLINIC site with a KKHID of two
            // or more characters counts as a member.
            if (isBasicVersion()) return false;
            else if (Globals.ElmeraMemberInstance.Language.Equals("2")) return false;
            else if (Globals.ElmeraMemberInstance.KKHID.Length > 1) return true;
            else return false;
        }


        public static bool isDorverelMember()
        {
            // Mirrors isGALDAROMember but tests LKKNBID, so a site is both kinds of member when
            // both IDs are longer than one character.
            if (isBasicVersion()) return false;
            else if (Globals.ElmeraMemberInstance.Language.Equals("2")) return false;
            else if (Globals.ElmeraMemberInstance.LKKNBID.Length > 1) return true;
            else return false;
        }

        /// <summary>
        /// Is Anamnesemöglich
        /// </summary>
        public static bool isAnamneseMember()
        {
            // True for every product except BASIC, unless Language is "2"; no ID is needed.
            if (isBasicVersion()) return false;
            else if (Globals.ElmeraMemberInstance.Language.Equals("2")) return false;

            return true;
        }

        /// <summary>
        /// License status string
        /// </summary>
        public static string getDemoString()
        {
            string retstring = null;

            // A null DemoVersion counts as a contract. Otherwise the match is exact and
            // case-sensitive: "EXPIRED" and "DEMO" map to themselves, and anything else, such as
            // "demo" or "", gives CONTRACT.
            if (Globals.ElmeraMemberInstance.DemoVersion == null)
            {
                retstring = "CONTRACT";
                return retstring;
            }


            if (Globals.ElmeraMemberInstance.DemoVersion.Equals(EXPIRED))
            {
                retstring = EXPIRED;
                return retstring;
            }

            if (!Globals.ElmeraMemberInstance.DemoVersion.Equals(DEMO))
            {
                retstring = CONTRACT;
                return retstring;
            }

            retstring = DEMO;
            return retstring;
   
        }


        /// <summary>
        /// DEMO version
        /// </summary>
        public static bool isDemo()
        {
            string retString = getDemoString();
            
            // EXPIRED counts as demo too, so an expired licence makes isDemo true.
            if (retString.Equals("CONTRACT") ) return false;
            else return  true;

        }



        public string getExternalID()
        {

            return Globals.ElmeraMemberInstance.ExternalID;
        }


        /// <summary>
        /// Example: with ExternalID "ABC:=123" and designator "ABC" the result is "123". Replace
        /// removes every "ABC:=" in the value, not only the prefix. A value with another prefix
        /// gives null.
        /// </summary>
        public string getExternalMappingID(string externalDesignator)
        {
            ///Returns null, if Externalpatient id is not set / id without desiginator is provicded
            if (Globals.ElmeraMemberInstance.ExternalID == null) return null;
                
            ///patient mapping is set
            else if (Globals.ElmeraMemberInstance.ExternalID.StartsWith(externalDesignator+ ":="))
            {
                return Globals.ElmeraMemberInstance.ExternalID.Replace(externalDesignator + ":=", "");
            }

            return null;
        }

    }
}
