/*
 * Builds and caches one SpriteSet per picture, each holding three sizes of the same AddinImages
 * resource: the plain image as Sprite100, the _x1_5 image as Sprite150 and the _x2 image as
 * Sprite200. Each public property checks its own private static field. It fills the field on the
 * first read and returns that same instance on every later read, so all callers share one object
 * per picture. Properties are independent: reading one never builds another, and a picture nobody
 * asks for is never loaded from resources.
 */
using System.Runtime.InteropServices;
using ValriVia.Styles;

namespace ValriVia.XLDupRemover
{
    /// <summary>
    /// ComVisible(false) keeps this helper out of what COM clients can see of the assembly, even if
    /// the assembly as a whole is marked COM-visible.
    /// </summary>
    [ComVisible(false)]
    internal static class AddinDPISprites
    {
        /// <summary>
        /// Backing caches for the properties below. Each stays null until its property is first
        /// read, and only that property ever writes it.
        /// </summary>
        private static SpriteSet compare_two_tables_status_col;
        private static SpriteSet compare_two_tables_step_1;
        private static SpriteSet compare_two_tables_step_2;
        private static SpriteSet compare_two_tables_step_4;
        private static SpriteSet duplicate_remover_dupl;
        private static SpriteSet duplicate_remover_dupl_1st_occur;
        private static SpriteSet duplicate_remover_status_col;
        private static SpriteSet duplicate_remover_step_1;
        private static SpriteSet duplicate_remover_step_3;
        private static SpriteSet duplicate_remover_uniques;
        private static SpriteSet duplicate_remover_uniques_1st_occur;

        /// <summary>
        /// The first read of any of these properties pays for three resource loads. Later reads
        /// cost one null check and return the cached reference.
        /// </summary>
        public static SpriteSet Compare_two_tables_status_col
        {
            get
            {
                // Null means the set has not been built yet. The field is never set back to null,
                // so after the first successful read this branch is skipped.
                if (AddinDPISprites.compare_two_tables_status_col == null)
                {
                    AddinDPISprites.compare_two_tables_status_col = new SpriteSet();
                    // The base image goes to the 100 slot, and the _x1_5 and _x2 variants go to
                    // the 150 and 200 slots. Each slot number is 100 times the image's scale
                    // factor: 1 gives 100, 1.5 gives 150 and 2 gives 200.
                    AddinDPISprites.compare_two_tables_status_col.Sprite100 =
                        AddinImages.compare_two_tables_status_col;
                    AddinDPISprites.compare_two_tables_status_col.Sprite150 =
                        AddinImages.compare_two_tables_status_col_x1_5;
                    AddinDPISprites.compare_two_tables_status_col.Sprite200 =
                        AddinImages.compare_two_tables_status_col_x2;
                }
                // Callers get the shared cached reference, so a caller that replaces a sprite on
                // it changes that sprite for every other user of this property.
                return AddinDPISprites.compare_two_tables_status_col;
            }
        }

        /// <summary>
        /// Same build-once pattern as the status column property above, with its own field and its
        /// own trio of images.
        /// </summary>
        public static SpriteSet Compare_two_tables_step_1
        {
            get
            {
                if (AddinDPISprites.compare_two_tables_step_1 == null)
                {
                    AddinDPISprites.compare_two_tables_step_1 = new SpriteSet();
                    AddinDPISprites.compare_two_tables_step_1.Sprite100 = AddinImages.compare_two_tables_step_1;
                    AddinDPISprites.compare_two_tables_step_1.Sprite150 =
                        AddinImages.compare_two_tables_step_1_x1_5;
                    AddinDPISprites.compare_two_tables_step_1.Sprite200 =
                        AddinImages.compare_two_tables_step_1_x2;
                }
                return AddinDPISprites.compare_two_tables_step_1;
            }
        }

        /// <summary>
        /// When adding a picture, keep the field, the property and all three AddinImages names
        /// matched as in these blocks. A property that tests one field but fills another would
        /// never see its cache as built.
        /// </summary>
        public static SpriteSet Compare_two_tables_step_2
        {
            get
            {
                if (AddinDPISprites.compare_two_tables_step_2 == null)
                {
                    AddinDPISprites.compare_two_tables_step_2 = new SpriteSet();
                    AddinDPISprites.compare_two_tables_step_2.Sprite100 = AddinImages.compare_two_tables_step_2;
                    AddinDPISprites.compare_two_tables_step_2.Sprite150 =
                        AddinImages.compare_two_tables_step_2_x1_5;
                    AddinDPISprites.compare_two_tables_step_2.Sprite200 =
                        AddinImages.compare_two_tables_step_2_x2;
                }
                return AddinDPISprites.compare_two_tables_step_2;
            }
        }

        /// <summary>
        /// The step numbers of these properties have gaps: 1, 2 and 4 here, and 1 and 3 for the
        /// duplicate remover. Only those images have sprite sets in this class.
        /// </summary>
        public static SpriteSet Compare_two_tables_step_4
        {
            get
            {
                if (AddinDPISprites.compare_two_tables_step_4 == null)
                {
                    AddinDPISprites.compare_two_tables_step_4 = new SpriteSet();
                    AddinDPISprites.compare_two_tables_step_4.Sprite100 = AddinImages.compare_two_tables_step_4;
                    AddinDPISprites.compare_two_tables_step_4.Sprite150 =
                        AddinImages.compare_two_tables_step_4_x1_5;
                    AddinDPISprites.compare_two_tables_step_4.Sprite200 =
                        AddinImages.compare_two_tables_step_4_x2;
                }
                return AddinDPISprites.compare_two_tables_step_4;
            }
        }

        /// <summary>
        /// From here on the same pattern serves the duplicate remover pictures, again with one
        /// cache field per property.
        /// </summary>
        public static SpriteSet Duplicate_remover_dupl
        {
            get
            {
                if (AddinDPISprites.duplicate_remover_dupl == null)
                {
                    AddinDPISprites.duplicate_remover_dupl = new SpriteSet();
                    AddinDPISprites.duplicate_remover_dupl.Sprite100 = AddinImages.duplicate_remover_dupl;
                    AddinDPISprites.duplicate_remover_dupl.Sprite150 = AddinImages.duplicate_remover_dupl_x1_5;
                    AddinDPISprites.duplicate_remover_dupl.Sprite200 = AddinImages.duplicate_remover_dupl_x2;
                }
                // Returned as-is on every call after the first, with no copy made.
                return AddinDPISprites.duplicate_remover_dupl;
            }
        }

        /// <summary>
        /// The _1st_occur variant has its own cache, separate from Duplicate_remover_dupl, so the
        /// two pictures never share a SpriteSet.
        /// </summary>
        public static SpriteSet Duplicate_remover_dupl_1st_occur
        {
            get
            {
                if (AddinDPISprites.duplicate_remover_dupl_1st_occur == null)
                {
                    AddinDPISprites.duplicate_remover_dupl_1st_occur = new SpriteSet();
                    AddinDPISprites.duplicate_remover_dupl_1st_occur.Sprite100 =
                        AddinImages.duplicate_remover_dupl_1st_occur;
                    AddinDPISprites.duplicate_remover_dupl_1st_occur.Sprite150 =
                        AddinImages.duplicate_remover_dupl_1st_occur_x1_5;
                    AddinDPISprites.duplicate_remover_dupl_1st_occur.Sprite200 =
                        AddinImages.duplicate_remover_dupl_1st_occur_x2;
                }
                return AddinDPISprites.duplicate_remover_dupl_1st_occur;
            }
        }

        /// <summary>
        /// Built from the duplicate_remover_status_col image trio, in the same slot order as the
        /// others.
        /// </summary>
        public static SpriteSet Duplicate_remover_status_col
        {
            get
            {
                if (AddinDPISprites.duplicate_remover_status_col == null)
                {
                    AddinDPISprites.duplicate_remover_status_col = new SpriteSet();
                    AddinDPISprites.duplicate_remover_status_col.Sprite100 =
                        AddinImages.duplicate_remover_status_col;
                    AddinDPISprites.duplicate_remover_status_col.Sprite150 =
                        AddinImages.duplicate_remover_status_col_x1_5;
                    AddinDPISprites.duplicate_remover_status_col.Sprite200 =
                        AddinImages.duplicate_remover_status_col_x2;
                }
                return AddinDPISprites.duplicate_remover_status_col;
            }
        }

        /// <summary>
        /// The field is assigned before its three sprites are set, so the object already exists
        /// when its slots are filled.
        /// </summary>
        public static SpriteSet Duplicate_remover_step_1
        {
            get
            {
                if (AddinDPISprites.duplicate_remover_step_1 == null)
                {
                    AddinDPISprites.duplicate_remover_step_1 = new SpriteSet();
                    AddinDPISprites.duplicate_remover_step_1.Sprite100 = AddinImages.duplicate_remover_step_1;
                    AddinDPISprites.duplicate_remover_step_1.Sprite150 =
                        AddinImages.duplicate_remover_step_1_x1_5;
                    AddinDPISprites.duplicate_remover_step_1.Sprite200 =
                        AddinImages.duplicate_remover_step_1_x2;
                }
                return AddinDPISprites.duplicate_remover_step_1;
            }
        }

        /// <summary>
        /// Like step 1 above, but filled from the step 3 images.
        /// </summary>
        public static SpriteSet Duplicate_remover_step_3
        {
            get
            {
                if (AddinDPISprites.duplicate_remover_step_3 == null)
                {
                    AddinDPISprites.duplicate_remover_step_3 = new SpriteSet();
                    AddinDPISprites.duplicate_remover_step_3.Sprite100 = AddinImages.duplicate_remover_step_3;
                    AddinDPISprites.duplicate_remover_step_3.Sprite150 =
                        AddinImages.duplicate_remover_step_3_x1_5;
                    AddinDPISprites.duplicate_remover_step_3.Sprite200 =
                        AddinImages.duplicate_remover_step_3_x2;
                }
                return AddinDPISprites.duplicate_remover_step_3;
            }
        }

        /// <summary>
        /// Filled from the duplicate_remover_uniques base, _x1_5 and _x2 images.
        /// </summary>
        public static SpriteSet Duplicate_remover_uniques
        {
            get
            {
                if (AddinDPISprites.duplicate_remover_uniques == null)
                {
                    AddinDPISprites.duplicate_remover_uniques = new SpriteSet();
                    AddinDPISprites.duplicate_remover_uniques.Sprite100 =
                        AddinImages.duplicate_remover_uniques;
                    AddinDPISprites.duplicate_remover_uniques.Sprite150 =
                        AddinImages.duplicate_remover_uniques_x1_5;
                    AddinDPISprites.duplicate_remover_uniques.Sprite200 =
                        AddinImages.duplicate_remover_uniques_x2;
                }
                return AddinDPISprites.duplicate_remover_uniques;
            }
        }

        /// <summary>
        /// Last of the cached sets; it is independent of Duplicate_remover_uniques, just as the two
        /// dupl sets are independent of each other.
        /// </summary>
        public static SpriteSet Duplicate_remover_uniques_1st_occur
        {
            get
            {
                if (AddinDPISprites.duplicate_remover_uniques_1st_occur == null)
                {
                    AddinDPISprites.duplicate_remover_uniques_1st_occur = new SpriteSet();
                    AddinDPISprites.duplicate_remover_uniques_1st_occur.Sprite100 =
                        AddinImages.duplicate_remover_uniques_1st_occur;
                    AddinDPISprites.duplicate_remover_uniques_1st_occur.Sprite150 =
                        AddinImages.duplicate_remover_uniques_1st_occur_x1_5;
                    AddinDPISprites.duplicate_remover_uniques_1st_occur.Sprite200 =
                        AddinImages.duplicate_remover_uniques_1st_occur_x2;
                }
                return AddinDPISprites.duplicate_remover_uniques_1st_occur;
            }
        }
    }
}
