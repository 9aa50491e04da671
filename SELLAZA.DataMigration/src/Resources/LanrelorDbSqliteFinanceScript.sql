BEGIN TRANSACTION;
CREATE TABLE "main".fg_seltedor_chartofaccount (
	"account_name" TEXT,
	"account_number" TEXT,
	"is_capitalaccount" INTEGER,
	"level" INTEGER,
	"row_id" INTEGER,
	"state" INTEGER,
	"type" INTEGER,
	PRIMARY KEY ("row_id")
);
CREATE TABLE "main".fg_seltedor_financial_institution (
	"abs_email" TEXT,
	"account" TEXT,
	"bank_addr1" TEXT,
	"bank_addr2" TEXT,
	"bank_addr3" TEXT,
	"bank_addr4" TEXT,
	"bank_code" INTEGER,
	"bank_iid" TEXT,
	"besrid" TEXT,
	"biller_id" TEXT,
	"branch" TEXT,
	"code" TEXT,
	"currency" TEXT,
	"esr_account_bank" TEXT,
	"esr_typ" INTEGER,
	"institut" TEXT,
	"ipi_charge" INTEGER,
	"name" TEXT,
	"nextr_nr" TEXT,
	"release_code" TEXT,
	"row_id" INTEGER,
	"sender_addr1" TEXT,
	"sender_addr2" TEXT,
	"sender_addr3" TEXT,
	"sender_addr4" TEXT,
	"sender_facsimile" TEXT,
	"sender_phone" TEXT,
	"veri_addr1" TEXT,
	"veri_addr2" TEXT,
	"veri_addr3" TEXT,
	"veri_addr4" TEXT,
	PRIMARY KEY ("row_id")
);
CREATE TABLE "main".fg_seltedor_fiscalyear (
	"db_name" TEXT,
	"description" TEXT,
	"is_closed" INTEGER,
	"period_end" TEXT,
	"period_start" TEXT,
	"row_id" INTEGER,
	"status" INTEGER,
	PRIMARY KEY ("row_id")
);
CREATE TABLE "main".fg_seltedor_fiscalyear_account (
	"balance" TEXT,
	"chartofaccount_id" INTEGER,
	"fiscalyear_id" INTEGER,
	"row_id" INTEGER,
	PRIMARY KEY ("row_id")
);
CREATE TABLE "main".fg_seltedor_journal (
	"amount" TEXT,
	"credit_account_id" INTEGER,
	"debit_account_id" INTEGER,
	"description" TEXT,
	"entry_date" TEXT,
	"fiscalyear_id" INTEGER,
	"journal_no" INTEGER,
	"opening_booking" INTEGER,
	"open_item" INTEGER,
	"row_id" INTEGER,
	"sort_order" INTEGER,
	"type" INTEGER,
	"receipt" TEXT,
	PRIMARY KEY ("row_id")
);
CREATE TABLE "main".fg_seltedor_invoice (
	"contact_id" INTEGER,
	"debtor_account" TEXT,
	"financial_institution_id" INTEGER,
	"invoice_amount" TEXT,
	"invoice_date" TEXT,
	"invoice_number" TEXT,
	"journal_id" INTEGER,
	"language" INTEGER,
	"overdue_date" TEXT,
	"paid_date" TEXT,
	"payer_address" TEXT,
	"payer_name" TEXT,
	"payer_salutation" TEXT,
	"payer_title" INTEGER,
	"printed_date" TEXT,
	"row_id" INTEGER,
	"salutation" TEXT,
	"status" TEXT,
	"subject" TEXT,
	"template_content_below" TEXT,
	"term_days" INTEGER,
	PRIMARY KEY ("row_id")
);
CREATE TABLE "main".fg_seltedor_invoice_items (
	"income_account" TEXT,
	"invoice_id" INTEGER,
	"item_amount" TEXT,
	"name" TEXT,
	"position" INTEGER,
	"quantity" TEXT,
	"row_id" INTEGER,
	"total_item_amount" TEXT,
	"unit" TEXT,
	PRIMARY KEY ("row_id")
);
CREATE TABLE "main".fg_seltedor_invoice_dun (
	"amount" TEXT,
	"dun_level" INTEGER,
	"dun_title" TEXT,
	"invoice_id" INTEGER,
	"row_id" INTEGER,
	PRIMARY KEY ("row_id")
);
CREATE TABLE "main".fg_seltedor_unassigned_paym (
	"besrid" TEXT,
	"booking_date" TEXT,
	"document_id" INTEGER,
	"fibu_account" TEXT,
	"import_date" TEXT,
	"new" INTEGER,
	"posting_date" TEXT,
	"reference_no" TEXT,
	"reject_code" INTEGER,
	"row_id" INTEGER,
	"status" INTEGER,
	"total_amount" TEXT,
	"trx" TEXT,
	"value_date" TEXT,
	PRIMARY KEY ("row_id")
);
COMMIT;
