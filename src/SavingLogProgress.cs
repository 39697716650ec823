/*
 * Holds a mailbox name, folder path, and loaded and saved message counts, which start empty and at
 * zero.
 */
using System;

namespace ObriDex
{
    public class savingLogProgress
    {
        public string mailbox_name { get; set; } = "";
        public string folder_path { get; set; } = "";
        public Int64 loaded_message_count { get; set; } = 0;
        public Int64 saved_message_count { get; set; } = 0;

    }
}
