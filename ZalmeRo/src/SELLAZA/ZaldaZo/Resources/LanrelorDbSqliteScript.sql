BEGIN TRANSACTION;
CREATE TABLE "main".fg_seltedor_activity (
	"id" INTEGER NOT NULL,
	"activity" VARCHAR(45),
	"sort_order" INTEGER,
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_occupation (
	"id" INTEGER NOT NULL,
	"activity" VARCHAR(45),
	"main_activity_id" INTEGER,
	"sort_order" INTEGER,
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_sport (
	"id" INTEGER NOT NULL,
	"sport" VARCHAR(45),
	"sort_order" INTEGER,
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_country (
	"id" INTEGER NOT NULL,
	"country" VARCHAR(45),
	"country_de" VARCHAR(45),
	"country_en" VARCHAR(45),
	"country_fr" VARCHAR(45),
	"country_code" VARCHAR(6),
	"main_country_id" INTEGER,
	"sort_order" INTEGER,
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_clientapp_status (
	"id" INTEGER NOT NULL,
	"status" VARCHAR(45) NOT NULL,
	"sort_order" INTEGER NOT NULL,
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_club_contact (
	"id" INTEGER NOT NULL,
	"firstname" VARCHAR(50),
	"lastname" VARCHAR(50),
	"email" VARCHAR(50),
	"gender" VARCHAR(10),
	"salutation" VARCHAR(255),
	"mobile_number" VARCHAR(20),
	"fax_number" VARCHAR(50),
	"details" LONGTEXT,
	"password" VARCHAR(255),
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_club_address (
	"id" INTEGER NOT NULL,
	"corr_co" VARCHAR(50),
	"corr_street" VARCHAR(50),
	"corr_postbox" VARCHAR(20),
	"corr_postalcode" VARCHAR(20),
	"corr_city" VARCHAR(30),
	"corr_country" INTEGER,
	"corr_region" INTEGER,
	"inv_co" VARCHAR(255),
	"inv_street" VARCHAR(50),
	"inv_postbox" VARCHAR(30),
	"inv_postalcode" VARCHAR(30),
	"inv_city" VARCHAR(30),
	"inv_country" INTEGER,
	"inv_region" INTEGER,
	"inv_issameas_corr" INTEGER,
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_clientapp (
	"id" INTEGER NOT NULL,
	"license_id" VARCHAR(255) NOT NULL,
	"installation_id" VARCHAR(255),
	"cm_client_id" VARCHAR(255),
	"contact_id" INTEGER,
	"address_id" INTEGER,
	"workflow_status_id" INTEGER,
	"lanrelor_status_id" INTEGER,
	"contactmigration_status_id" INTEGER,
	"financemigration_status_id" INTEGER,
	"is_deleted" INTEGER NOT NULL DEFAULT 0,
	"last_accessed_at" DATETIME,
	"lastupdated" DATETIME,
	"refresh_token" VARCHAR(255),
	"user_language" VARCHAR(10),
	"clientapp_reset_at" DATETIME,
	"contactmigration_reset_at" DATETIME,
	"financemigration_reset_at" DATETIME,
	"contactmigra_startedat" DATETIME,
	"contactmigra_cancelledat" DATETIME,
	"contactmigra_completedat" DATETIME,
	"financemigra_startedat" DATETIME,
	"financemigra_cancelledat" DATETIME,
	"financemigra_completedat" DATETIME,
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_mandator (
	"id" INTEGER NOT NULL,
	"clientapp_id" INTEGER,
	"cm_club_id" VARCHAR(50) NOT NULL,
	"cm_mandate_id" VARCHAR(50),
	"title" VARCHAR(255) NOT NULL,
	"contact_id" INTEGER,
	"address_id" INTEGER,
	"number_contacts" VARCHAR(50),
	"founding_year" VARCHAR(20),
	"website" VARCHAR(50),
	"correspondance_language" VARCHAR(255),
	"systemlanguage" VARCHAR(10),
	"occupation" INTEGER,
	"workflow_status_id" INTEGER,
	"lanrelor_status_id" INTEGER,
	"contactmigration_status_id" INTEGER,
	"financemigration_status_id" INTEGER,
	"desired_date" VARCHAR(20),
	"desired_time" VARCHAR(20),
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_club (
	"id" INTEGER NOT NULL,
	"clientapp_id" INTEGER,
	"club_title" VARCHAR(255),
	"club_identifier" VARCHAR(100),
	"number_contacts" VARCHAR(50),
	"vouchercode" VARCHAR(50),
	"systemlanguage" VARCHAR(10),
	"correspondance_language" VARCHAR(255),
	"founding_year" VARCHAR(20),
	"website" VARCHAR(50),
	"occupation" INTEGER,
	"address_id" INTEGER,
	"contact_id" INTEGER,
	"workflow_status_id" INTEGER,
	"lanrelor_status_id" INTEGER,
	"booked_package" INTEGER,
	"booked_modules" VARCHAR(255),
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_club_mandator_link (
	"id" INTEGER NOT NULL,
	"club_id" INT,
	"fg_club_id" INT,
	"mandator_id" INT,
	"status" VARCHAR(45),
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_accounting (
	"id" INTEGER NOT NULL,
	"club_id" INTEGER,
	"mandator_id" INTEGER,
	"cm_accouting_id" VARCHAR(100) NOT NULL,
	"title" VARCHAR(255) NOT NULL,
	"earliest_fiscalyear" VARCHAR(50) NOT NULL,
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_migration (
	"id" INTEGER NOT NULL,
	"mandator_id" INTEGER,
	"migration_type" VARCHAR(20),
	"migration_status" VARCHAR(20),
	"migration_uploadedat" DATETIME,
	"migration_filesize" INTEGER,
	"cddf_status" VARCHAR(20),
	"cddf_link" TEXT,
	"cddf_customer_filledon" DATETIME,
	"cddf_admin_filledon" DATETIME,
	PRIMARY KEY ("id")
);
CREATE TABLE "main".fg_seltedor_meta (
	"param" TEXT,
	"value" TEXT
);
CREATE TABLE "main".audit (
	"id" INTEGER NOT NULL,
	"Timestamp" TEXT NOT NULL,
	"level" TEXT,
	"logger" INTEGER,
	"message" TEXT,
	"stacktrace" TEXT,
	"user" TEXT,
	PRIMARY KEY ("id")
);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (1, 'virgin', 1);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (2, 'get_first_contact', 2);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (3, 'contactme_done', 3);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (10, 'contact_data_exported', 10);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (17, 'migra_contacts_done', 17);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (18, 'migra_contacts_cancelled', 18);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (22, 'finance_data_exported', 22);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (29, 'migra_finance_done', 29);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (30, 'migra_finance_cancelled', 30);
INSERT INTO "main".fg_seltedor_clientapp_status ("id", "status", "sort_order") VALUES (31, 'migra_finance_done_success', 31);
INSERT INTO "main".fg_seltedor_meta ("param", "value") VALUES ('db_version', '1.0');
COMMIT;
